/*
 * Plays one of two door sounds based on the sibling Elevator's GoingBack flag: closeSound when it
 * is false, openSound when it is true.
 */
using UnityEngine;


[RequireComponent(typeof(Elevator))]
public class DoorSoundPlay : MonoBehaviour
{
    [SerializeField] PlaySound openSound;
    [SerializeField] PlaySound closeSound;
    Elevator door;

    void Start(){
        door=GetComponent<Elevator>();
    }

    public void PlaySound(){
        
        if(!door.GoingBack)
            closeSound.PlaySoundFromObject();
        else
            openSound.PlaySoundFromObject();
    }
}
