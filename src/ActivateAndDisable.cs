/*
 * Passes the assigned activator to a given Activable, then freezes all position and rotation of
 * the assigned Rigidbody2D.
 */
using UnityEngine;
using CysaTo.InteractionModule;

public class ActivateAndDisable : MonoBehaviour
{
    [SerializeField] Activator activator;
    [SerializeField] Rigidbody2D rigidbody2D;
    public void Activate(Activable activable)
    {
        activable.Activate(activator);
        rigidbody2D.constraints=RigidbodyConstraints2D.FreezeAll;
    }
}
