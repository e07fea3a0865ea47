/*
 * Game manager subclass that adds death counts for three heroes, play time split into seconds,
 * minutes and hours, and three camera references.
 */
using UnityEngine;

class SF3DSGameManager : AbstractionGameManager
{
    public int deathCountHero1;
    public int deathCountHero2;
    public int deathCountHero3;

    public int gameTimeSecondCount;
    public int gameTimeMinuteCount;
    public int gameTimeHourCount;

    public Camera player1Camera;
    public Camera player2Camera;
    public Camera overrideCamera;
}
