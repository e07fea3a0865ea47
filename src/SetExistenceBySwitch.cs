/*
 * At start, reads a named switch from the game manager and removes this object if the switch's
 * state is one it should not exist in. Removal destroys the object when forceDestructionViaSwitch
 * is set and otherwise deactivates it. An empty switch name leaves the object as it is.
 */
using UnityEngine;

public class SetExistenceBySwitch : MonoBehaviour {

    public string switchName;
    public AbstractionGameManager gameManager;
    public bool forceDestructionViaSwitch;
    public bool existIfSwitchIsTrue = true;
    public bool existIfSwitchIsFalse = true;


	void Start () {
        gameManager = AbstractionGameManager.Instance;
        if (switchName != string.Empty)
        {
            // && binds tighter than ||. With the default flags both true, the object always stays;
            // with existIfSwitchIsTrue false and the switch on, it is removed.
            if (gameManager.GetSwitchStatusByName(switchName) == true && existIfSwitchIsTrue == false
                || gameManager.GetSwitchStatusByName(switchName) == false && existIfSwitchIsFalse == false)
            {
                if (forceDestructionViaSwitch)
                {
                    Destroy(this.gameObject);
                }
                else
                {
                    this.gameObject.SetActive(false);
                }
            }
        }
    }
}
