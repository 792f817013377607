/*
 * Drops a list of objects one after another by switching their Rigidbody2D bodies to Dynamic,
 * waiting delay seconds between drops, and can put them back. Start records each object's position
 * and body by list index; ActivateTrap starts the drop coroutine only while not activated, and
 * ResetObjects stops it, makes the bodies Static, restores the positions and allows another
 * activation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Creates a falling effect for a list of objects that have a Rigidbody2D component
/// </summary>
public class FallingObjects : MonoBehaviour
{
    [SerializeField] float delay = 0;
    [SerializeField] List<Transform> fallingObjects;
    /// <summary>
    /// Starting at 1 makes the first object drop on the first frame of the first activation; after
    /// a run or a reset it is 0, so the first drop waits a full delay.
    /// </summary>
    float time = 1;
    List<Vector3> initialPositions = new List<Vector3>();
    List<Rigidbody2D> rigidbody2Ds = new List<Rigidbody2D>();
    bool activated;
    Coroutine dropCoroutine;


    public void Start()
    {
        activated=false;
        // Get the components and store them
        foreach (Transform t in fallingObjects)
        {
            initialPositions.Add(t.position);
            rigidbody2Ds.Add(t.GetComponent<Rigidbody2D>());
        }
    }

    public void ActivateTrap()
    {
        if(!activated)
            dropCoroutine = StartCoroutine(DropObjectsCroutine());
    }

    public void ResetObjects()
    {
        for (int i = 0; i < fallingObjects.Count; i++)
        {
            // Stop the coroutine
            if(dropCoroutine!=null)
                StopCoroutine(dropCoroutine);
            // Reset the rigidbody and position
            rigidbody2Ds[i].bodyType=RigidbodyType2D.Static;
            fallingObjects[i].position = initialPositions[i];
            time = 0;
        }
        activated=false;
    }

    IEnumerator DropObjectsCroutine()
    {
        activated=true;
        int index = 0;
        while (index < fallingObjects.Count)
        {
            time+=Time.deltaTime/delay;
            if(time>=1){
                rigidbody2Ds[index].bodyType = RigidbodyType2D.Dynamic;
                index++;
                time=0;
            }
            yield return null;
        }
    }

}
