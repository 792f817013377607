/*
 * Asset holding a named planet's position, rotation and scale, created from the
 * Planet/PlanetTransform asset menu.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Planet Transform", menuName = "Planet/PlanetTransform")]
public class PlanetTransformScriptableObject : ScriptableObject
{
    [SerializeField] string planetName;
    [SerializeField] Vector3 position;
    [SerializeField] Quaternion rotation;
    [SerializeField] Vector3 scale;

    public string PlanetName { get => planetName; set => planetName = value; }
    public Vector3 Position { get => position; set => position = value; }
    public Quaternion Rotation { get => rotation; set => rotation = value; }
    public Vector3 Scale { get => scale; set => scale = value; }

    /// <summary>
    /// Stores world position and rotation but local scale from the given transform.
    /// </summary>
    public void SetTransform(Transform transform)
    {
        position = transform.position;
        rotation = transform.rotation;
        scale = transform.localScale;
    }
}
