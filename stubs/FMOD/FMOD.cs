// Stand-in for FMOD's Unity integration (FMODUnity, FMOD.Studio) as the CysaTo scripts call it.
// There is no sound device: it writes a line for each event started, stopped or played once, with
// its path and position, so that a run shows what would be heard.
using System;
using FMOD.Studio;
using UnityEngine;

namespace FMOD.Studio
{
    public enum PLAYBACK_STATE { PLAYING, STOPPED }

    public enum STOP_MODE { IMMEDIATE }

    internal class EventSound
    {
        internal string path;
        internal Transform source;
        internal Vector3 position;
        internal bool playing;

        internal Vector3 Position => source ? source.position : position;
    }

    /// <summary>A default instance, never created, does nothing.</summary>
    public struct EventInstance
    {
        internal EventSound sound;

        public void start()
        {
            if (sound == null)
                return;
            sound.playing = true;
            Console.WriteLine($"FMOD start {sound.path} at {sound.Position}");
        }

        public void stop(STOP_MODE mode)
        {
            if (sound == null || !sound.playing)
                return;
            sound.playing = false;
            Console.WriteLine($"FMOD stop {sound.path} at {sound.Position}");
        }
    }
}

namespace FMODUnity
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class EventRefAttribute : Attribute { }

    public static class RuntimeManager
    {
        public static EventInstance CreateInstance(string path) => new EventInstance { sound = new EventSound { path = path } };

        public static void PlayOneShot(string path, Vector3 position) => Console.WriteLine($"FMOD one-shot {path} at {position}");

        /// <summary>The instance follows the transform until it is detached.</summary>
        public static void AttachInstanceToGameObject(EventInstance instance, Transform transform, Rigidbody2D rigidBody) => instance.sound.source = transform;

        public static void DetachInstanceFromGameObject(EventInstance instance)
        {
            if (instance.sound?.source)
            {
                instance.sound.position = instance.sound.source.position;
                instance.sound.source = null;
            }
        }
    }
}
