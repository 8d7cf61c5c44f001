// A stand-in for the Unity engine's events, UI and TextMesh Pro: only the members that the game's
// scripts call. Nothing is drawn.
using UnityEngine.Events;

namespace UnityEngine.Events
{
    /// <summary>
    /// A listener.
    /// </summary>
    public delegate void UnityAction();

    /// <summary>
    /// Calls its listeners.
    /// </summary>
    public class UnityEvent
    {
        /// <summary>
        /// The listeners.
        /// </summary>
        UnityAction calls;

        /// <summary>
        /// Adds a listener.
        /// </summary>
        public void AddListener(UnityAction call)
        {
            calls += call;
        }

        /// <summary>
        /// Calls every listener.
        /// </summary>
        public void Invoke()
        {
            calls?.Invoke();
        }
    }
}

namespace UnityEngine.UI
{
    /// <summary>
    /// A button; the host presses it.
    /// </summary>
    public class Button : Behaviour
    {
        /// <summary>
        /// Raised on a press.
        /// </summary>
        public UnityEvent onClick = new UnityEvent();
    }

    /// <summary>
    /// Shows a sprite.
    /// </summary>
    public class Image : Behaviour
    {
        /// <summary>
        /// The sprite shown.
        /// </summary>
        public Sprite sprite;
    }
}

namespace TMPro
{
    /// <summary>
    /// UI text.
    /// </summary>
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        /// <summary>
        /// The text shown.
        /// </summary>
        public string text;
    }
}
