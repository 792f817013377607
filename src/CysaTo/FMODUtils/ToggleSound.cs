/*
 * Toggles an FMOD event at a Transform, attaching the instance so the sound follows the object and
 * its Rigidbody2D. The instance is created on the first toggle and reused afterwards, and
 * playbackState is kept locally, so each call alternates between starting and stopping it.
 * Disabling the component detaches the instance and stops it at once.
 */
using FMODUnity;
using UnityEngine;
using CysaTo.Core;
using FMOD.Studio;

namespace CysaTo.FMODUtils
{
    /// <summary>
    /// Plays an audio file at the specified Transform and follows its movement
    /// </summary>
    public class ToggleSound : MonoBehaviour
    {
        [SerializeField] bool debugging;
        [EventRef][SerializeField] string sound;
        [SerializeField] Transform sourceObject;
        [SerializeField] Rigidbody2D sourceRigidbody;

        private PLAYBACK_STATE playbackState= PLAYBACK_STATE.STOPPED;
        private EventInstance instance;
        bool initialized;

        public void ToggleSoundAtObject()
        {
            // With either reference missing the call only logs an error, before any instance is
            // created.
            if(sourceRigidbody==null || sourceObject==null)
            {
                Debug.LogError("Source Rigidbody o Source Object not set in "+ name);
                return;
            }

            if(!initialized)
            {
                instance=RuntimeManager.CreateInstance(sound);
                initialized=true;
            }

            if(playbackState.Equals(PLAYBACK_STATE.PLAYING))
            {
                RuntimeManager.DetachInstanceFromGameObject(instance);
                instance.stop(STOP_MODE.IMMEDIATE);
                playbackState=PLAYBACK_STATE.STOPPED;
                HGDebug.Log("Stopping Audio",debugging);
                return;
            }
            else
            {

                // Attaching before start places the event at the object and keeps it following its
                // movement.
                RuntimeManager.AttachInstanceToGameObject(instance,sourceObject,sourceRigidbody);
                instance.start();
                playbackState=PLAYBACK_STATE.PLAYING;
                HGDebug.Log("Playing Audio",debugging);
            }
        }

        void OnDisable()
        {
            RuntimeManager.DetachInstanceFromGameObject(instance);
            instance.stop(STOP_MODE.IMMEDIATE);
            playbackState=PLAYBACK_STATE.STOPPED;
            HGDebug.Log("Stopping Audio",debugging);
        }
    }
}
