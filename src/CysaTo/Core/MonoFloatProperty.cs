/*
 * Puts one serialized float on a GameObject, wrapped in a FloatProperty, so other components read
 * or write it as ComponentProperty.Property; it starts at 0.
 */
using System;
using UnityEngine;

namespace CysaTo.Core
{
    /// <summary>
    /// A float attribute on a component, read and set through ComponentProperty.Property.
    /// </summary>
    public class MonoFloatProperty : MonoBehaviour
    {
        [SerializeField]
        private FloatProperty componentProperty = new FloatProperty();
        public FloatProperty ComponentProperty
        {
            get { return componentProperty; }
            set { componentProperty = value; }
        }
    }

    /// <summary>
    /// A class, so components that hold the same instance see each other's writes.
    /// </summary>
    [Serializable]
    public class FloatProperty
    {
        [SerializeField]
        private float property;
        public float Property
        {
            get { return property; }
            set { property = value; }
        }
    }
}
