/*
 * Spins an arm about its local x axis in runs of alternating direction with pauses between them,
 * while a gondel on that arm rocks on a sine. Mode 0 is a pause and mode 1 a run, and each expiry
 * of the timer switches mode.
 */
using UnityEngine;

public class RideTopspin : MonoBehaviour
{
    private GameObject arme;
    private GameObject gondel;

    private float arm_rot;
    private float gondel_sin;

    private int arm_mode;
    private float arm_timer;
    private bool arm_direction;

    private void Awake()
    {
        arme = transform.Find("rotationsarm_achse").gameObject;
        gondel = arme.transform.Find("gondel").gameObject;

        arm_direction = true;
        arm_mode = 0;
        arm_timer = 0;
        arm_rot = 0;
        gondel_sin = 0;
    }

    private void Start()
    {
        Update();
    }

    private void Update()
    {
        if(arm_mode == 0)
        {
            arm_timer -= Time.deltaTime * 1;
            if(arm_timer < 0)
            {
                // A run lasts 16 to 32 seconds. The direction flips as each run starts, so the
                // first run turns negative because Awake sets the direction to true.
                arm_timer = Random.Range(16f, 32f);
                arm_mode = 1;
                arm_direction = !arm_direction;
            }
        }else
        {
            arm_timer -= Time.deltaTime * 1;
            if(arm_timer < 0)
            {
                arm_timer = Random.Range(2f, 5f);
                arm_mode = 0;
            }else
            {
                if(arm_direction)arm_rot += Time.deltaTime * 60;
                else arm_rot -= Time.deltaTime * 60;
            }
            
        }

        arme.transform.localEulerAngles = new Vector3(arm_rot, 0, 0);

        float angle = Mathf.Sin(gondel_sin) *  45;

        // The gondel is a child of the arm, so subtracting arm_rot cancels the arm's spin and
        // leaves only the ±45 degree rock, which repeats about every 1.26 seconds.
        gondel.transform.localEulerAngles = new Vector3(-arm_rot + angle, 0, 0);

        gondel_sin = (gondel_sin + 5 * Time.deltaTime) % (2 * Mathf.PI);
    }
}
