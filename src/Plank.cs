using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Rotates once toward finalRotation over reachTime seconds.
/// </summary>
public class Plank : MonoBehaviour
{
    [SerializeField] float reachTime;
    [SerializeField] Quaternion finalRotation;

    Quaternion initialRotation;
    float time = 0;
    bool isAvailable;

    // Start is called before the first frame update
    void Start()
    {
        isAvailable = true;
        // Always rotates from the rotation at Start, not from wherever the plank is now.
        initialRotation = transform.rotation;
    }

    /// <summary>
    /// Activates the plank if it is available, by rotating it overtime.
    /// </summary>
    public void ActivatePlank()
    {
        // isAvailable is never set back to true, so only the first activation rotates the plank.
        if (isAvailable) {
            StartCoroutine(RotatePlankCoroutine(initialRotation, finalRotation));
        }
    }

    /// <summary>
    /// Rotates the plank over time from the current rotation to the desired final rotation.
    /// </summary>
    /// <param name="start">The starting rotation.</param>
    /// <param name="goal">The ending rotation.</param>
    IEnumerator RotatePlankCoroutine(Quaternion start, Quaternion goal)
    {
        isAvailable = false;

        while (time < 1f) 
        { 
            // Each frame adds deltaTime/reachTime; with reachTime 0.5 the rotation finishes in
            // half a second.
            time += Time.deltaTime / reachTime;
            // Lerp clamps its factor, so the last frame sets the exact goal rotation.
            transform.rotation = Quaternion.Lerp(start, goal, time);
            yield return null;
        }

        // Reset time to be used in the future.
        time = 0;
    }
}
