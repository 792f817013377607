// Stand-in for the part of Unity's player and editor that hosts scripts: a plain frame loop, prefab
// assets, scene-file field values, Instantiate's copy and Destroy. Written for the CysaTo scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        private const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<Object> destroyQueue = new List<Object>();

        public static bool QuitRequested { get; internal set; }

        /// <summary>Sets the build list, clears the world and loads scene 0 at once, as a player starts.</summary>
        public static void LoadBuild(params (string name, Action build)[] scenes)
        {
            destroyQueue.Clear();
            QuitRequested = false;
            SceneManager.builds = scenes;
            SceneManager.LoadNow(0);
        }

        /// <summary>A prefab asset: a GameObject that Instantiate copies and that never runs itself.</summary>
        public static GameObject Prefab(string name) => new GameObject(name, true);

        /// <summary>Sets a serialized field (public or [SerializeField]) by name, as a scene file does.</summary>
        public static T SetField<T>(this T target, string field, object value)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo info = type.GetField(field, Declared);
                if (info != null && IsSerialized(info))
                {
                    info.SetValue(target, value);
                    return target;
                }
            }
            throw new ArgumentException($"{target.GetType().Name} has no serialized field {field}");
        }

        /// <summary>One frame: Start where due, Update, coroutines, then destroys and a scene load.</summary>
        public static void RunFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            List<MonoBehaviour> behaviours = objects.Where(o => o.live).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour behaviour in behaviours)
                if (behaviour.Running && !behaviour.started)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            foreach (MonoBehaviour behaviour in behaviours)
                if (behaviour.Running && behaviour.started)
                    Send(behaviour, "Update");
            foreach (MonoBehaviour behaviour in behaviours)
                behaviour.ResumeCoroutines();
            while (destroyQueue.Count > 0)
            {
                Object obj = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                DestroyNow(obj);
            }
            SceneManager.LoadPending();
        }

        internal static void Send(MonoBehaviour behaviour, string message)
        {
            for (Type type = behaviour.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(message, Declared, Type.EmptyTypes);
                if (method != null)
                {
                    // An exception thrown by the message escapes RunFrame and ends the rest of the
                    // frame, unlike Unity, which logs it and goes on calling the other scripts.
                    method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
                    return;
                }
            }
        }

        internal static void Destroy(Object obj) => destroyQueue.Add(obj);

        internal static void DestroyNow(Object obj)
        {
            if (obj is GameObject gameObject && !gameObject.destroyed)
            {
                gameObject.destroyed = true;
                gameObject.Refresh();
                gameObject.transform.parent = null;
                MarkDestroyed(gameObject);
            }
            // Destroying a component only flags it here: it stays in its GameObject's list, so
            // GetComponent still finds it and it still gets Update while its object runs. Unity
            // removes it and stops calling it, and Unity sends OnDestroy, which this stub never
            // sends.
            obj.destroyed = true;
        }

        private static void MarkDestroyed(GameObject gameObject)
        {
            gameObject.destroyed = true;
            objects.Remove(gameObject);
            foreach (Component component in gameObject.components)
                component.destroyed = true;
            foreach (Transform child in gameObject.transform)
                MarkDestroyed(child.gameObject);
        }

        /// <summary>
        /// Copies the whole hierarchy of original with its serialized fields; references to objects
        /// inside it point at the copies. The copy starts running once it is parented.
        /// </summary>
        internal static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            GameObject clone = CloneHierarchy(source, map);
            clone.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component component)
                    CopyFields(component, pair.Value, map);
            foreach (GameObject copy in map.Values.OfType<GameObject>())
            {
                copy.asset = false;
                objects.Add(copy);
            }
            clone.transform.parent = parent;
            return (T)map[original];
        }

        private static GameObject CloneHierarchy(GameObject source, Dictionary<Object, Object> map)
        {
            var clone = new GameObject(source.name, true);
            clone.SetActive(source.activeSelf);
            map[source] = clone;
            map[source.transform] = clone.transform;
            // Components are added in the source's order, so a required one is already there.
            foreach (Component component in source.components.Skip(1))
                map[component] = clone.AddComponent(component.GetType());
            foreach (Transform child in source.transform)
                CloneHierarchy(child.gameObject, map).transform.parent = clone.transform;
            return clone;
        }

        /// <summary>
        /// [NonSerialized] is not checked here, unlike Unity, which leaves such public fields out
        /// of serialization.
        /// </summary>
        private static bool IsSerialized(FieldInfo field) =>
            !field.IsInitOnly && (field.IsPublic || field.IsDefined(typeof(SerializeField), false));

        private static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (Type type = from.GetType(); type != typeof(Object) && type != typeof(object); type = type.BaseType)
                foreach (FieldInfo field in type.GetFields(Declared))
                    if (IsSerialized(field))
                        field.SetValue(to, Copy(field.GetValue(from), map));
        }

        /// <summary>Serialized values are copied deep; engine objects are shared unless they were copied.</summary>
        private static object Copy(object value, Dictionary<Object, Object> map)
        {
            if (value is Object obj)
                return map.TryGetValue(obj, out Object clone) ? clone : obj;
            if (value is null || value is string || value is Delegate || value.GetType().IsValueType)
                return value;
            Type type = value.GetType();
            if (value is IList list)
            {
                IList copy = type.IsArray ? Array.CreateInstance(type.GetElementType(), list.Count) : (IList)System.Activator.CreateInstance(type);
                for (int i = 0; i < list.Count; i++)
                    if (type.IsArray)
                        copy[i] = Copy(list[i], map);
                    else
                        copy.Add(Copy(list[i], map));
                return copy;
            }
            // A value whose class lacks [Serializable] is shared with the copy here. Unity does
            // not serialize such a field, so its clone keeps the field's initial value instead.
            if (!type.IsDefined(typeof(SerializableAttribute), false))
                return value;
            object copied = System.Activator.CreateInstance(type, true);
            CopyFields(value, copied, map);
            return copied;
        }
    }
}
