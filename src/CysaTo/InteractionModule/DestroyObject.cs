/*
 * Destroys the GameObject set in AssignedObject when DestroyAssignedObject is called; in Unity the
 * removal takes effect at the end of the frame.
 */
using UnityEngine;

namespace CysaTo.InteractionModule
{
    public class DestroyObject : MonoBehaviour
    {
        [SerializeField]
        private GameObject assignedObject;
        public GameObject AssignedObject
        {
            get { return assignedObject; }
            set { assignedObject = value; }
        }

        public void DestroyAssignedObject()
        {
            Destroy(assignedObject);
        }
    }
}
