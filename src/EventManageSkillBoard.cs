using UnityEngine;

/// <summary>
/// Empty component; it has no behaviour yet.
/// </summary>
public class EventManageSkillBoard : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

}
