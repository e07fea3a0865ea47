using UnityEngine;

/// <summary>
/// Holds the chest's animator and colliders. It has no behaviour.
/// </summary>
public class AbstractionTreasureChest : MonoBehaviour {
    public Animator chestAnimator;
    public Collider itemCollider, boxCollider;

    // Use this for initialization
    void Start () {	
	}
	
	// Update is called once per frame
	void Update () {
	}
}
