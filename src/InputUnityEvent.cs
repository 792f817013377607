/*
 * Serializable UnityEvent carrying an input callback context, so the Inspector can show it.
 */
using UnityEngine.Events;
using UnityEngine.InputSystem;

[System.Serializable]
public class InputUnityEvent : UnityEvent<InputAction.CallbackContext> { }
