// Stand-in for Unity's UI and TextMeshPro components as the CysaTo scripts call them; nothing is drawn.
using UnityEngine;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>The host clicks it by invoking onClick.</summary>
    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class ScrollRect : MonoBehaviour
    {
        public Transform content;
    }
}

namespace TMPro
{
    public class TMP_Text : MonoBehaviour
    {
        public string text = "";
    }

    /// <summary>The host submits typed text by invoking onSubmit.</summary>
    public class TMP_InputField : MonoBehaviour
    {
        public UnityEvent<string> onSubmit = new UnityEvent<string>();
    }
}
