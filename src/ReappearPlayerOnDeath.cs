/*
 * Moves the assigned player body to this object's current position.
 */
using UnityEngine;

public class ReappearPlayerOnDeath : MonoBehaviour
{
    [SerializeField] Transform playerBodyTransform;
    public void ReappearPlayer()
    {
        playerBodyTransform.position=transform.position;
    }
}
