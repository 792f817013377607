using System.Collections.Generic;
using UnityEngine;

namespace CysaTo.Core
{
    /// <summary>
    /// Event asset: Raise passes the value to every subscribed AGameEventScriptableListener, in any
    /// scene.
    /// </summary>
    public abstract class AScriptableEvent<T> : ScriptableObject
    {
        private HashSet<AGameEventScriptableListener<T>> listeners = new HashSet<AGameEventScriptableListener<T>>();

        public void Subscribe(AGameEventScriptableListener<T> listener)
        {
            if (!listeners.Contains(listener))
            {
                listeners.Add(listener);
            }
        }

        public void UnSubscribe(AGameEventScriptableListener<T> listener)
        {
            if (listeners.Contains(listener))
            {
                listeners.Remove(listener);
            }
        }

        public void Raise(T value)
        {
            // A copy is walked, so a response may disable its own listener.
            foreach (var listener in new List<AGameEventScriptableListener<T>>(listeners))
            {
                listener.OnEventRaised(value);
            }
        }
    }
}
