/*
 * Checks that input callbacks raised on an event component or on a ScriptableObject asset reach
 * only the enabled listeners subscribed to that source, and that the multiplier reacts to one
 * phase only. Listeners are built inactive with their event and response set, then activated, so
 * they subscribe on waking with those values. Recorder turns each delivery into a list entry
 * holding its phase.
 */
using System.Collections.Generic;
using CysaTo.Core;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.InputSystem;
using Xunit;

public class InputRelayTests : TestScene
{
    private static InputAction.CallbackContext Context(InputActionPhase phase) => new InputAction.CallbackContext(phase);

    private static UnityEvent<InputAction.CallbackContext> Recorder(List<InputActionPhase> received)
    {
        var response = new UnityEvent<InputAction.CallbackContext>();
        response.AddListener(context => received.Add(context.phase));
        return response;
    }

    /// <summary>
    /// enabled is set while the object is still inactive, so a listener created disabled is never
    /// enabled on activation and receives no raise.
    /// </summary>
    private static T Listener<T>(string name, object gameEvent, UnityEvent<InputAction.CallbackContext> response, bool enabled = true) where T : MonoBehaviour
    {
        GameObject gameObject = Inactive(name);
        T listener = gameObject.AddComponent<T>().SetField("gameEvent", gameEvent).SetField("response", response);
        listener.enabled = enabled;
        gameObject.SetActive(true);
        return listener;
    }

    [Fact]
    public void MonoRelayMultipliesTheAttributesOnItsPhaseOnly()
    {
        var speed = new GameObject("Speed").AddComponent<MonoFloatProperty>();
        var jump = new GameObject("Jump").AddComponent<MonoFloatProperty>();
        speed.ComponentProperty.Property = 3;
        jump.ComponentProperty.Property = 5;
        OnInputPhaseMultiplyFloatAttribute multiplier = new GameObject("Boost").AddComponent<OnInputPhaseMultiplyFloatAttribute>();
        multiplier.NumberToMultiplyBy = 2;
        multiplier.InputPhase = InputActionPhase.Performed;
        multiplier.FloatAttributes = new List<MonoFloatProperty> { speed, jump };
        var input = new GameObject("Input").AddComponent<InputGameEvent>();
        var response = new UnityEvent<InputAction.CallbackContext>();
        response.AddListener(multiplier.MultiplyAttributes);
        Listener<InputEventListener>("Listener", input, response);
        var ignored = new List<InputActionPhase>();
        Listener<InputEventListener>("Disabled Listener", input, Recorder(ignored), enabled: false);

        // Worked numbers: each Performed raise doubles both values, so speed goes 3 → 6 → 12 and
        // jump goes 5 → 10 → 20. The Started raise leaves them alone because the multiplier's
        // phase is Performed.
        input.Raise(Context(InputActionPhase.Performed));
        input.Raise(Context(InputActionPhase.Performed));
        input.Raise(Context(InputActionPhase.Started));

        Assert.Equal(12, speed.ComponentProperty.Property);
        Assert.Equal(20, jump.ComponentProperty.Property);
        Assert.Empty(ignored);
    }

    [Fact]
    public void ScriptableEventReachesTheEnabledListenersOfThatAssetOnly()
    {
        var moves = ScriptableObject.CreateInstance<InputScriptableEvent>();
        var jumps = ScriptableObject.CreateInstance<InputScriptableGameEvent>();
        List<InputActionPhase> moveReceived = new List<InputActionPhase>(), jumpReceived = new List<InputActionPhase>(), disabledReceived = new List<InputActionPhase>();
        Listener<InputScriptableEventListener>("Move Listener", moves, Recorder(moveReceived));
        Listener<InputScriptableEventListener>("Jump Listener", jumps, Recorder(jumpReceived));
        // This listener is disabled only after it has been activated, so the check covers a
        // listener leaving the asset's subscribers, not one that never joined.
        InputScriptableEventListener later = Listener<InputScriptableEventListener>("Later Listener", moves, Recorder(disabledReceived));
        later.enabled = false;

        moves.Raise(Context(InputActionPhase.Performed));
        // Each asset delivers only to its own listeners: moves sends Performed to the move
        // listener alone, and jumps sends Started to the jump listener alone.
        jumps.Raise(Context(InputActionPhase.Started));

        Assert.Equal(new[] { InputActionPhase.Performed }, moveReceived);
        Assert.Equal(new[] { InputActionPhase.Started }, jumpReceived);
        Assert.Empty(disabledReceived);
    }
}
