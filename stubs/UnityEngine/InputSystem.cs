// Stand-in for Unity's Input System (UnityEngine.InputSystem) as the CysaTo scripts call it; there is
// no device: the host makes each callback context with its phase.
namespace UnityEngine.InputSystem
{
    public enum InputActionPhase { Disabled, Waiting, Started, Performed, Canceled }

    public class InputAction
    {
        public struct CallbackContext
        {
            public CallbackContext(InputActionPhase phase) => this.phase = phase;

            public InputActionPhase phase { get; }
        }
    }
}
