/*
 * Fixes AScriptableEvent to input callback contexts as a concrete, non-generic class.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.InputSystem;
using CysaTo.Core;

public class InputScriptableEvent : AScriptableEvent<InputAction.CallbackContext>
{

}
