// Stand-in for the Unity engine's UI: images, texts and buttons. Nothing is drawn; the host reads
// what would be, and clicks a button by invoking its onClick.
using System;

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1;
    }

    public class Text : Component
    {
        public string text = string.Empty;
        public Color color = Color.white;
    }

    public class Button : Component
    {
        public bool interactable = true;

        /// <summary>
        /// Listeners added at run time are never copied by Instantiate.
        /// </summary>
        [NonSerialized] public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            event Action listeners;

            public void AddListener(Action call) => listeners += call;

            public void Invoke() => listeners?.Invoke();
        }
    }
}
