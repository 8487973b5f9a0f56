using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Hands an object's clicks to a delegate that receives the object.
/// </summary>
public class EventTriggerListener : MonoBehaviour, IPointerClickHandler
{
    public delegate void VoidDelegate(GameObject go, PointerEventData eventData);

    public VoidDelegate onClick;

    public static EventTriggerListener Get(GameObject go)
    {
        EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
        if (listener == null)
        {
            listener = go.AddComponent<EventTriggerListener>();
        }
        return listener;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (onClick != null)
        {
            onClick(gameObject, eventData);
        }
    }
}

/// <summary>
/// Hands a press on the object to onPointDown.
/// </summary>
public class ButtonPointerDown : MonoBehaviour, IPointerDownHandler
{
    public delegate void PointerDelegate(PointerEventData eventData);

    public PointerDelegate onPointDown;

    public void OnPointerDown(PointerEventData eventData)
    {
        if (onPointDown != null)
        {
            onPointDown(eventData);
        }
    }
}
