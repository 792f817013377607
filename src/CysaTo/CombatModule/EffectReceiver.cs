/*
 * Forwards each effect list given to ReceiveEffects straight to the listeners of
 * OnEffectsReceived; it keeps no copy and passes a null list on as it is.
 */
using UnityEngine;
using UnityEngine.Events;

namespace CysaTo.CombatModule
{
    /// <summary>
    /// Passes each received effect list on to its listeners.
    /// </summary>
    public class EffectReceiver : MonoBehaviour
    {
        [SerializeField]
        private UnityEvent<EffectList> onEffectsReceived = new UnityEvent<EffectList>();
        public UnityEvent<EffectList> OnEffectsReceived
        {
            get { return onEffectsReceived; }
            set { onEffectsReceived = value; }
        }

        public void ReceiveEffects(EffectList effectList)
        {
            onEffectsReceived.Invoke(effectList);
        }
    }
}
