using UnityEngine;

namespace CysaTo.InteractionModule
{
    /// <summary>
    /// The side that activates: it holds its entity's module containers.
    /// </summary>
    public class Activator : MonoBehaviour
    {
        [SerializeField]
        private ModuleContainers moduleContainers = new ModuleContainers();
        public ModuleContainers ModuleContainers
        {
            get { return moduleContainers; }
            set { moduleContainers = value; }
        }
    }
}
