// Stand-in for Unity's engine API (UnityEngine), written for the CysaTo scripts: only what they call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// A scene object: its components, its active state and its place in the hierarchy. Scripts on
    /// it run (Awake, OnEnable, Start, Update) only while it and its parents are active.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        /// <summary>A prefab asset: never runs and stays out of scenes.</summary>
        internal bool asset;
        internal bool live;

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name) : this(name, false) { }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            this.asset = asset;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            if (!asset)
                EngineHost.objects.Add(this);
            Refresh();
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            Refresh();
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        internal Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!components.Exists(required.requiredComponent.IsInstanceOfType))
                    AddComponent(required.requiredComponent);
            var component = (Component)System.Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            if (live && component is MonoBehaviour behaviour)
                behaviour.SetLive(true);
            return component;
        }

        /// <summary>Sends Awake, OnEnable or OnDisable where the object starts or stops running.</summary>
        internal void Refresh()
        {
            Transform parent = transform.parent;
            bool now = activeSelf && !asset && !destroyed && (parent is null || parent.gameObject.live);
            if (now != live)
            {
                live = now;
                foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
                    behaviour.SetLive(now);
            }
            foreach (Transform child in transform)
                child.gameObject.Refresh();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform)
                if (found == null)
                    found = child.GetComponentInChildren<T>();
            return found;
        }
    }

    public class Behaviour : Component
    {
        [SerializeField] internal bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value)
                    return;
                isEnabled = value;
                if (gameObject.live && this is MonoBehaviour behaviour)
                    EngineHost.Send(behaviour, value ? "OnEnable" : "OnDisable");
            }
        }

        internal bool Running => gameObject.live && isEnabled;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        /// <summary>Runs the first step at once; each yield resumes in the next frame.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine(routine);
            if (routine.MoveNext())
                coroutines.Add(coroutine);
            return coroutine;
        }

        public void StopCoroutine(Coroutine routine) => coroutines.Remove(routine);

        internal void ResumeCoroutines()
        {
            foreach (Coroutine coroutine in coroutines.ToList())
                if (coroutines.Contains(coroutine) && !coroutine.routine.MoveNext())
                    coroutines.Remove(coroutine);
        }

        /// <summary>Deactivating the object stops its coroutines, as in Unity.</summary>
        internal void SetLive(bool live)
        {
            if (!live)
                coroutines.Clear();
            if (live && !awoken)
            {
                awoken = true;
                EngineHost.Send(this, "Awake");
            }
            if (isEnabled)
                EngineHost.Send(this, live ? "OnEnable" : "OnDisable");
        }
    }

    public sealed class Coroutine
    {
        internal readonly IEnumerator routine;
        internal Coroutine(IEnumerator routine) => this.routine = routine;
    }

    /// <summary>Positions and rotations are world values; the parent only places it in the hierarchy.</summary>
    public class Transform : Component, IEnumerable
    {
        private Transform parentTransform;
        private readonly List<Transform> children = new List<Transform>();

        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        internal Transform() { }

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                gameObject.Refresh();
            }
        }

        /// <summary>Moves along the object's own axes.</summary>
        public void Translate(float x, float y, float z) => position += rotation * new Vector3(x, y, z);

        /// <summary>Turns about the object's own axes by Euler angles in degrees.</summary>
        public void Rotate(Vector3 eulers) => rotation *= Quaternion.Euler(eulers);

        /// <summary>The children, as Unity's foreach over a Transform gives them.</summary>
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }
}
