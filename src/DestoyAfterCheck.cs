using UnityEngine;
using CysaTo.InteractionModule;

/// <summary>
/// Checks for a specific GameObject and destroys the DestroyObject component assigned
/// </summary>
public class DestoyAfterCheck : MonoBehaviour
{
    /// <summary>
    /// Compared by reference, so only this exact instance matches.
    /// </summary>
    [SerializeField] GameObject objectoToCheck;
    DestroyObject destroyObject;

    void Start(){
        destroyObject=GetComponent<DestroyObject>();
    }

    /// <summary>
    /// Destroys once for every occurrence of the checked object in the container list.
    /// </summary>
    public void CheckAndDestroy(ModuleContainers moduleContainers)
    {
        foreach(GameObject go in moduleContainers.ModuleGameObjects){
            if(objectoToCheck==go){
                // Needs a DestroyObject on this GameObject; Start must have run before the first
                // check.
                destroyObject.DestroyAssignedObject();
            }
        }
    }
}
