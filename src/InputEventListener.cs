/*
 * Fixes MonoEventListener to input callback contexts, giving a concrete component type.
 */
using UnityEngine.Events;
using UnityEngine.InputSystem;
using CysaTo.Core;

public class InputEventListener : MonoEventListener<InputAction.CallbackContext>
{ }
