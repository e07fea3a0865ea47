/*
 * Marks a grid cell with a waypoint role and integer coordinates.
 */
using UnityEngine;

public class Tile : MonoBehaviour {

	public enum TileType
	{
		WaypointStart = 0,
		WaypointEnd = 1,
		WaypointPath = 2,
		Other = 3
	}

	public TileType m_tileType;

	// grid system
	public int posX;
	public int posY;
}
