/*
 * Same closure of AScriptableEvent as InputScriptableEvent, under a separate type name.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.InputSystem;
using CysaTo.Core;

public class InputScriptableGameEvent : AScriptableEvent<InputAction.CallbackContext>
{ }
