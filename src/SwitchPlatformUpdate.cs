using UnityEngine;
using CysaTo;

/// <summary>
/// When the platform is update it switches the state of the platform.
/// Can be used to wait till a given amount of time to switch the state
/// </summary>
[RequireComponent(typeof(SwitchingPlatform))]
public class SwitchPlatformUpdate : MonoBehaviour
{
    /// <summary>
    /// Seconds spent hidden before showing again, despite the name.
    /// </summary>
    [SerializeField] float showingTime;
    /// <summary>
    /// Seconds spent shown before hiding again.
    /// </summary>
    [SerializeField] float hidingTime;
    SwitchingPlatform switchingPlatform;
    float showingTimer;
    float hidingTimer;

    // Start is called before the first frame update
    void Start()
    {
        switchingPlatform=GetComponent<SwitchingPlatform>();
    }

    // Update is called once per frame
    void Update()
    {
        // Only the timer for the current state advances; each one resets when it fires.
        if(!switchingPlatform.Activated)
        {
            showingTimer+=Time.deltaTime;
            if(showingTimer>=showingTime)
            {
                switchingPlatform.ActivatePlatform();
                showingTimer=0;
            }
        }
        else
        {
            hidingTimer+=Time.deltaTime;
            if(hidingTimer>=hidingTime)
            {
                switchingPlatform.DeactivatePlatform();
                hidingTimer=0;
            }
        }
    }
}
