// Stand-in for Unity's engine API (UnityEngine), written for the CysaTo scripts: only what they call.
// No physics or rendering: bodies, colliders and renderers only hold the values that scripts set.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>Seconds of the current frame, as the host's RunFrame gives them.</summary>
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Application
    {
        /// <summary>Asks the host to quit; it reads EngineHost.QuitRequested.</summary>
        public static void Quit() => EngineHost.QuitRequested = true;
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static void SetInt(string key, int value) => ints[key] = value;
        public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out int value) ? value : defaultValue;
    }

    public enum RigidbodyType2D { Dynamic, Static }

    [Flags]
    public enum RigidbodyConstraints2D { FreezeAll = 7 }

    public class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType;
        public RigidbodyConstraints2D constraints;
    }

    public class BoxCollider2D : Behaviour { }

    public class Material : Object { }

    public class MeshRenderer : Component
    {
        [SerializeField] private Material[] materialSlots = new Material[0];

        /// <summary>Gives a copy; a change counts once the array is assigned back.</summary>
        public Material[] sharedMaterials
        {
            get => (Material[])materialSlots.Clone();
            set => materialSlots = (Material[])value.Clone();
        }
    }
}
