/*
 * Holds three assignable transforms, ladderBase, ladderTop and ladderStopOff; Start and Update are
 * empty.
 */
using UnityEngine;

public class AbstractionLadder : MonoBehaviour
{
    public Transform ladderBase;
    public Transform ladderTop;
    public Transform ladderStopOff;

    void Start()
    {
        
    }
    
    void Update()
    {
        
    }
}
