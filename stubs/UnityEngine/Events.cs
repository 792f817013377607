// Stand-in for Unity's engine API (UnityEngine.Events), written for the CysaTo scripts.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    /// <summary>
    /// The listeners of an event. They are serialized, so a copied prefab keeps those wired on it.
    /// Invoke calls the listeners there were when it began, so any may be removed meanwhile.
    /// </summary>
    [Serializable]
    public abstract class UnityEventBase<TAction> where TAction : Delegate
    {
        [SerializeField] private List<TAction> calls = new List<TAction>();

        public void AddListener(TAction call) => calls.Add(call);
        public void RemoveListener(TAction call) => calls.Remove(call);
        protected TAction[] Calls => calls.ToArray();
    }

    [Serializable]
    public class UnityEvent : UnityEventBase<UnityAction>
    {
        public void Invoke()
        {
            foreach (UnityAction call in Calls)
                call();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase<UnityAction<T0>>
    {
        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in Calls)
                call(arg0);
        }
    }

    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase<UnityAction<T0, T1>>
    {
        public void Invoke(T0 arg0, T1 arg1)
        {
            foreach (UnityAction<T0, T1> call in Calls)
                call(arg0, arg1);
        }
    }
}
