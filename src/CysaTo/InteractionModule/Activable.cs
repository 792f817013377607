using UnityEngine;
using UnityEngine.Events;

namespace CysaTo.InteractionModule
{
    /// <summary>
    /// The side that is activated: passes the activator's module containers to its listeners.
    /// </summary>
    public class Activable : MonoBehaviour
    {
        [SerializeField]
        private UnityEvent<ModuleContainers> onActivated = new UnityEvent<ModuleContainers>();
        public UnityEvent<ModuleContainers> OnActivated
        {
            get { return onActivated; }
            set { onActivated = value; }
        }

        public void Activate(Activator activator)
        {
            onActivated.Invoke(activator.ModuleContainers);
        }
    }
}
