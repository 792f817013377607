/*
 * Fires a one-shot FMOD event at sourceObject's position, or at the world origin when no source is
 * assigned.
 */
using UnityEngine;
using FMODUnity;


public class PlaySound : MonoBehaviour
{
    [EventRef][SerializeField] string sound;
    [SerializeField] Transform sourceObject;
    public void PlaySoundFromObject()
    {
        if(sourceObject!=null)
            RuntimeManager.PlayOneShot(sound,sourceObject.position);
        else
            RuntimeManager.PlayOneShot(sound,Vector3.zero);
    }
}
