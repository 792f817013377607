/*
 * Fixes AMonoEvent to input callback contexts, giving a concrete non-generic type.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using CysaTo.Core;

public class InputGameEvent : AMonoEvent<InputAction.CallbackContext>
{ }
