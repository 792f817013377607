using System;
using UnityEngine;
using UnityEngine.Events;

namespace CysaTo.Core
{
    /// <summary>
    /// Serialized event field: listeners attach to GameEvent, Raise passes them the value.
    /// </summary>
    [Serializable]
    public class GameEventProperty<T>
    {
        [SerializeField]
        private UnityEvent<T> gameEvent = new UnityEvent<T>();
        public UnityEvent<T> GameEvent
        {
            get { return gameEvent; }
            set { gameEvent = value; }
        }

        public void Raise(T value)
        {
            gameEvent.Invoke(value);
        }
    }
}
