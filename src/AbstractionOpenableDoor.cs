/*
 * Toggles a door between closed (0) and open (1) with animator triggers, keeping the objects
 * behind it active only while it is open. Start hides those objects, and each OpenCloseDoor call
 * blocks further input for 2 seconds until ReleaseDoorLock runs.
 */
using UnityEngine;

public class AbstractionOpenableDoor : MonoBehaviour {

    public Animator doorAnimator;
	[Tooltip("0= closed, 1=open")]
	public int doorState;
	
	public bool lockDoorInput;

    public GameObject[] objectsToActivateBehindDoor;

    // Use this for initialization
    void Start () {
        if (objectsToActivateBehindDoor.Length > 0)
        {
            for (int i = 0; i < objectsToActivateBehindDoor.Length; i++)
            {
                if (objectsToActivateBehindDoor[i] != null)
                    objectsToActivateBehindDoor[i].SetActive(false);
            }
        }
    }
	
	// Update is called once per frame
	void Update () {	
	}
	
	public void OpenCloseDoor() {
		if (lockDoorInput) return;
	
		// The lock is set before the state check, so a doorState other than 0 or 1 changes nothing
		// yet still blocks input for 2 seconds.
		lockDoorInput = true;
		Invoke("ReleaseDoorLock", 2.0f);
	
		if (doorState == 0) {
			doorAnimator.SetTrigger("OpenDoor");
			doorState = 1;

            // Null entries in the array are skipped.
            if (objectsToActivateBehindDoor.Length > 0)
            {
                for (int i = 0;i < objectsToActivateBehindDoor.Length; i++)
                {
                    if (objectsToActivateBehindDoor[i] != null)
                        objectsToActivateBehindDoor[i].SetActive(true);
                }
            }
        }
		else if (doorState == 1) {
			doorAnimator.SetTrigger("CloseDoor");
			doorState = 0;
            if (objectsToActivateBehindDoor.Length > 0)
            {
                for (int i = 0; i < objectsToActivateBehindDoor.Length; i++)
                {
                    if (objectsToActivateBehindDoor[i] != null)
                        objectsToActivateBehindDoor[i].SetActive(false);
                }
            }
        }
	}
	
	public void ReleaseDoorLock() {
		lockDoorInput = false;	
	}

}
