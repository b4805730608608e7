// Stand-in for the Unity engine (not the real engine): UI text, images and the event system's selection,
// kept as values; nothing is drawn and no click is read from a screen.
using UnityEngine;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }
    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>Holds the selected UI object; a button press is given with SetSelectedGameObject.</summary>
    public class EventSystem : Behaviour
    {
        internal static EventSystem currentSystem;
        GameObject selected;

        /// <summary>The scene's event system, made on first use in the scene.</summary>
        public static EventSystem current
        {
            get
            {
                if (currentSystem == null) currentSystem = new GameObject("EventSystem").AddComponent<EventSystem>();
                return currentSystem;
            }
        }
        public GameObject currentSelectedGameObject { get { return selected; } }
        public void SetSelectedGameObject(GameObject g) { selected = g; }
        public bool IsActive() { return enabled && gameObject.activeInHierarchy; }
    }
}
