/*
 * Fixes AGameEventScriptableListener to input callback contexts as a concrete, non-generic class.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.InputSystem;
using CysaTo.Core;

public class InputScriptableEventListener : AGameEventScriptableListener<InputAction.CallbackContext>
{ }
