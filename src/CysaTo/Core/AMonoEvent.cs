using System.Collections.Generic;
using UnityEngine;

namespace CysaTo.Core
{
    /// <summary>
    /// Event on a component: Raise passes the value to every subscribed MonoEventListener.
    /// </summary>
    public abstract class AMonoEvent<T> : MonoBehaviour
    {
        private HashSet<MonoEventListener<T>> listeners = new HashSet<MonoEventListener<T>>();

        public void Subscribe(MonoEventListener<T> listener)
        {
            if (!listeners.Contains(listener))
            {
                listeners.Add(listener);
            }
        }

        public void UnSubscribe(MonoEventListener<T> listener)
        {
            if (listeners.Contains(listener))
            {
                listeners.Remove(listener);
            }
        }

        public void Raise(T value)
        {
            // A copy is walked, so a response may disable its own listener.
            foreach (var listener in new List<MonoEventListener<T>>(listeners))
            {
                listener.OnEventRaised(value);
            }
        }
    }
}
