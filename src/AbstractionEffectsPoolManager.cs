/*
 * Holds pools of reusable hit effects by surface and cycles through each pool with its own cursor.
 * Start registers the manager as gameManager.effectsPool, so callers check that field before they
 * play effects.
 */
using UnityEngine;

public class AbstractionEffectsPoolManager : MonoBehaviour {

	public AbstractionReusableEffect[] hitWoodEffect;
	public AbstractionReusableEffect[] hitMetalEffect;
	public AbstractionReusableEffect[] hitFleshEffect;
	public AbstractionReusableEffect[] hitFleshBigEffect;
	public AbstractionReusableEffect[] hitRockEffect;
	private int currentPositionWood;
	private int currentPositionMetal;
	private int currentPositionFlesh;
	private int currentPositionFleshBig;
	private int currentPositionRock;
	private AbstractionGameManager gameManager;

	// Use this for initialization
	void Start () {
		gameManager = AbstractionGameManager.Instance;
		gameManager.effectsPool = this;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void playWoodHitEffect(Vector3 inPosition, Quaternion inRotation){
	}

	public void playMetalHitEffect(Vector3 inPosition, Quaternion inRotation){
	}

	public void playFleshHitEffect(Vector3 inPosition, Quaternion inRotation){
		// The cursor wraps to 0 after the last effect, so three effects play as 0, 1, 2, 0. An
		// empty pool plays nothing and leaves the cursor at 0.
		if (hitFleshEffect.Length > 0) {
			hitFleshEffect [currentPositionFlesh].PlayEffect (inPosition, inRotation);
		}
		currentPositionFlesh++;
		if (currentPositionFlesh >= hitFleshEffect.Length) {
			currentPositionFlesh = 0;
		}
	}

	public void playFlashBigHitEffect(Vector3 inPosition, Quaternion inRotation){
	}

	public void playRockEffect(Vector3 inPosition, Quaternion inRotation){
	}
}
