using System;
using System.Collections.Generic;
using UnityEngine;

namespace CysaTo.InteractionModule
{
    /// <summary>
    /// The GameObjects that hold an entity's modules, handed to whatever it activates.
    /// </summary>
    [Serializable]
    public class ModuleContainers
    {
        [SerializeField]
        private List<GameObject> moduleGameObjects = new List<GameObject>();
        public List<GameObject> ModuleGameObjects
        {
            get { return moduleGameObjects; }
            set { moduleGameObjects = value; }
        }
    }
}
