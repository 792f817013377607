using System;
using System.Collections.Generic;
using UnityEngine;

namespace CysaTo.CombatModule
{
    /// <summary>
    /// The effects that an interaction carries, by name.
    /// </summary>
    [Serializable]
    public class EffectList
    {
        [SerializeField]
        private List<string> effects = new List<string>();
        public List<string> Effects
        {
            get { return effects; }
            set { effects = value; }
        }
    }
}
