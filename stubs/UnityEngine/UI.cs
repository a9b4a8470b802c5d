// Stand-in for Unity's UI and event libraries (UnityEngine.UI: Graphic, Text, Image, Selectable,
// Button; UnityEngine.Events: UnityAction, UnityEvent): they keep their state and invoke their
// listeners; nothing is drawn. Not Unity: a plain replacement.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;

        public void SetNativeSize() { }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void RemoveAllListeners() { listeners.Clear(); }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
            {
                try { call(); }
                catch (System.Exception e) { Debug.LogException(e); }
            }
        }

        /// <summary>A copy with its own listener list, as Instantiate makes.</summary>
        internal UnityEvent Copy()
        {
            UnityEvent copy = (UnityEvent)MemberwiseClone();
            copy.listeners = new List<UnityAction>(listeners);
            return copy;
        }
    }
}
