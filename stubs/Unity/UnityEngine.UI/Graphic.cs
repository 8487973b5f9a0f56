// Stand-in for uGUI's graphics and controls (Graphic, Text, Image, Selectable, Button): they hold
// their state and raise their events; nothing is drawn. Text's preferred size follows one rule:
// each character is half the font size wide, each line 1.2 font sizes high.
using System;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public abstract class Graphic : Behaviour
    {
        public Color color = Color.white;

        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class Text : Graphic
    {
        string _text = string.Empty;
        public int fontSize = 14;
        public TextAnchor alignment;

        public string text { get { return _text; } set { _text = value ?? string.Empty; } }

        public float preferredWidth
        {
            get { return _text.Split('\n').Max(line => line.Length) * fontSize * 0.5f; }
        }

        public float preferredHeight
        {
            get { return _text.Split('\n').Length * fontSize * 1.2f; }
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;

        public void SetNativeSize() { }
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;

        public Image image { get { return GetComponent<Image>(); } }
    }

    /// <summary>A horizontal scrollbar: a drag sets value from the pointer's place along the bar.</summary>
    public class Scrollbar : Selectable, EventSystems.IDragHandler
    {
        public class ScrollEvent : UnityEvent<float> { }

        float _value;
        public ScrollEvent onValueChanged = new ScrollEvent();

        public float value
        {
            get { return _value; }
            set
            {
                float v = Mathf.Clamp01(value);
                if (v == _value)
                    return;
                _value = v;
                onValueChanged.Invoke(v);
            }
        }

        public void OnDrag(EventSystems.PointerEventData eventData)
        {
            RectTransform rt = (RectTransform)transform;
            float left = rt.position.x - rt.sizeDelta.x * rt.pivot.x;
            value = (eventData.position.x - left) / rt.sizeDelta.x;
        }
    }

    public class ScrollRect : Behaviour
    {
        public float verticalNormalizedPosition;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
}

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
}
