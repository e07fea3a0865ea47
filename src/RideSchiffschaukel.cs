/*
 * Swings a child arm about its local z axis, with the angle taken from a sine of a running phase.
 */
using UnityEngine;

public class RideSchiffschaukel : MonoBehaviour
{
    private GameObject gondelarm;
    private float gondelarm_sin;

    private void Awake()
    {
        gondelarm = transform.Find("plattform/staender/gondel_arm").gameObject;

        gondelarm_sin = 0;
    }

    private void Start()
    {
        
    }

    private void Update()
    {
        float angle = Mathf.Sin(gondelarm_sin) * 80;
        // The phase grows one radian per second and wraps at 2π, giving ±80 degrees with a period
        // of about 6.3 seconds.
        gondelarm_sin = (gondelarm_sin + Time.deltaTime * 1) % (2 * Mathf.PI);

        gondelarm.transform.localEulerAngles = new Vector3(0, 0, angle);
    }
}
