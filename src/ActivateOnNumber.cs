/*
 * Counts AddQuantity calls and, on the call that brings the count exactly to requiredQuantity,
 * activates every listed plank and then the elevator.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActivateOnNumber : MonoBehaviour
{
    [SerializeField] int requiredQuantity;
    [SerializeField] List<Plank> planks;
    [SerializeField] Elevator elevator;
    int count; 

    public void AddQuantity()
    {
        count++;
        // Equality means this fires once; later calls only push count past the target.
        if(count==requiredQuantity)
        {
            // Activate planks
            foreach(Plank p in planks)
                p.ActivatePlank();
            // Activate elevator
            elevator.ActivateElevator();
        }
    }
}
