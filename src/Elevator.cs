/*
 * Moves the object between its starting position and finalPosition over reachTime seconds,
 * alternating direction on each accepted activation. A coroutine interpolates the position and
 * clears isAvailable while it runs, so activations during a move are ignored; goingBack records
 * which endpoint the next move targets.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Elevator : MonoBehaviour
{
    [SerializeField] float reachTime;
    [SerializeField] Vector3 finalPosition;

    Vector3 initialPosition;
    float time=0;
    bool isAvailable;
    bool goingBack;

    public bool IsAvailable { get => isAvailable; set => isAvailable = value; }
    public bool GoingBack { get => goingBack; set => goingBack = value; }

    void Start()
    {
        isAvailable=true;
        initialPosition = transform.position;
    }

    public void ActivateElevator()
    {
        if(!isAvailable)
            return;
            
        Vector3 start = transform.position;
        if(!goingBack){
            StartCoroutine(ElevateOverTime(start,finalPosition));
            goingBack=true;
        }
        else
        {
            StartCoroutine(ElevateOverTime(start,initialPosition));
            goingBack=false;
        }
    }

    /// <summary>
    /// Elevates the current position to a goal
    /// </summary>
    IEnumerator ElevateOverTime(Vector3 start, Vector3 goal)
    {
        isAvailable=false;
        while(time<1f)
        {
            // time is the fraction of the move completed; with reachTime 2 at 60 fps each frame
            // adds about 0.0083, so the move takes about 120 frames, and Lerp clamps the final
            // step onto goal.
            time += Time.deltaTime / reachTime;
            transform.position = Vector3.Lerp(start,goal,time);
            yield return null;
        }

        // Reset values
        time = 0;
        isAvailable = true;
    }
}
