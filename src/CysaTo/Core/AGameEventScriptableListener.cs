/*
 * Ties a component to an event asset: OnEnable subscribes it and OnDisable removes it, so it hears
 * Raise only while enabled, and OnEventRaised forwards each value to the Response listeners.
 */
using UnityEngine;
using UnityEngine.Events;

namespace CysaTo.Core
{
    /// <summary>
    /// Subscribed to its event asset while enabled; passes each raised value to its response.
    /// </summary>
    public abstract class AGameEventScriptableListener<T> : MonoBehaviour
    {
        [SerializeField]
        private AScriptableEvent<T> gameEvent;
        /// <summary>
        /// Assign before enabling; OnEnable and OnDisable each use whatever asset is set at that
        /// moment, and a null one throws there.
        /// </summary>
        public AScriptableEvent<T> GameEvent
        {
            get { return gameEvent; }
            set { gameEvent = value; }
        }
        [SerializeField]
        private UnityEvent<T> response = new UnityEvent<T>();
        public UnityEvent<T> Response
        {
            get { return response; }
            set { response = value; }
        }

        private void OnEnable()
        {
            gameEvent.Subscribe(this);
        }

        private void OnDisable()
        {
            gameEvent.UnSubscribe(this);
        }

        public void OnEventRaised(T value)
        {
            response.Invoke(value);
        }
    }
}
