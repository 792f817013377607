using UnityEngine;


/// <summary>
/// GoingBack flips as soon as a move starts, so this must run before ActivateElevator.
/// </summary>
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
        
        // GoingBack false means the door is about to set off toward its final position, so that
        // plays the open sound.
        if(!door.GoingBack)
            openSound.PlaySoundFromObject();
        else
            closeSound.PlaySoundFromObject();
    }
}
