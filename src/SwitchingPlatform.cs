using UnityEngine;

/// <summary>
/// A platform that can be toggled between on and off
/// </summary>
public class SwitchingPlatform : MonoBehaviour
{
    /// <summary>
    /// Distance the platform is moved up when it hides and moved down when it shows.
    /// </summary>
    [SerializeField] float hideDeep;
    [SerializeField] bool deactivateOnStart;
    [SerializeField] Material activePlatform;
    [SerializeField] Material deactivePlatform;
    /// <summary>
    /// Starts true, as the platform begins shown; Awake hides it when deactivateOnStart is set.
    /// </summary>
    bool activated = true;

    BoxCollider2D boxCollider2D;
    MeshRenderer meshRenderer;

    /// <summary>
    /// Runs in Awake so Activated is correct before other scripts read it in Start.
    /// </summary>
    void Awake()
    {
        boxCollider2D=GetComponent<BoxCollider2D>();
        meshRenderer =GetComponent<MeshRenderer>();
        if(deactivateOnStart)
            DeactivatePlatform();
    }

    public bool Activated { get => activated; set => activated = value; }

    public void ActivatePlatform()
    {
        // Translate uses local axes, so a rotated platform moves along its own up direction.
        transform.Translate(0,-hideDeep,0);
        SeteMaterial(activePlatform);
        boxCollider2D.enabled=true;
        activated=true;
    }

    public void DeactivatePlatform()
    {
        // Calling this twice in a row moves the platform up twice, so callers must alternate
        // states.
        transform.Translate(0,hideDeep,0);
        SeteMaterial(deactivePlatform);
        boxCollider2D.enabled=false;
        activated=false;
    }

    void SeteMaterial(Material m)
    {
        Material[] materials = meshRenderer.sharedMaterials;
        // Needs at least two materials on the renderer; index 1 holds the state colour.
        materials[1]=m;
        // Reassigning the array is required; editing the returned copy does not affect the
        // renderer.
        meshRenderer.sharedMaterials=materials;
    }
}
