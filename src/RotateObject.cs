using UnityEngine;

/// <summary>
/// Spins at a constant rate and writes its transform into a shared asset every frame.
/// </summary>
public class RotateObject : MonoBehaviour
{
    [SerializeField] Vector3 rotationSpeed;
    [SerializeField] PlanetTransformScriptableObject planetTransform;

    void Awake(){
        // Restores the rotation stored in the asset, so spinning continues across scene loads; a
        // null asset throws here.
        transform.rotation = planetTransform.Rotation;
    }

    // Update is called once per frame
    void Update()
    {
        // Adding time.deltatime to rotationspeed to make it independent of frame rate
        // Ex. 50 * 1/30: with 30 fps, 50 * 1/100: with 100 fps
        transform.Rotate(rotationSpeed * Time.deltaTime);
        // Writes after rotating so the asset holds this frame's final pose.
        SetTransform();
    }

    void SetTransform()
    {
        planetTransform?.SetTransform(transform);
    }
}
