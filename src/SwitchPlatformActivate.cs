using UnityEngine;

/// <summary>
/// Toggles the activation of the platform
/// </summary>
[RequireComponent(typeof(SwitchingPlatform))]
public class SwitchPlatformActivate : MonoBehaviour
{
    /// <summary>
    /// Switches the platform to the opposite state on each call.
    /// </summary>
    SwitchingPlatform switchingPlatform;
    // Start is called before the first frame update
    void Start()
    {
        switchingPlatform=GetComponent<SwitchingPlatform>();
    }

    public void TogglePlatform()
    {
        if(!switchingPlatform.Activated)
            switchingPlatform.ActivatePlatform();
        else    
            switchingPlatform.DeactivatePlatform();       
    }   
}
