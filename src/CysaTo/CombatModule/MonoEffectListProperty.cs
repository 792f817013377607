/*
 * Holds one serialized effect list on a GameObject, for other components to read or replace.
 */
using UnityEngine;

namespace CysaTo.CombatModule
{
    public class MonoEffectListProperty : MonoBehaviour
    {
        [SerializeField]
        private EffectList property = new EffectList();
        public EffectList Property
        {
            get { return property; }
            set { property = value; }
        }
    }
}
