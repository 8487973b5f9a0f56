// Stand-in for UnityEngine.EventSystems: the pointer event data and the handler interfaces; a host
// or a test delivers the pointer events.
namespace UnityEngine.EventSystems
{
    public class BaseEventData { }

    /// <summary>
    /// Built here with no arguments, unlike Unity, whose PointerEventData constructor takes the
    /// EventSystem it belongs to.
    /// </summary>
    public class PointerEventData : BaseEventData
    {
        public GameObject pointerEnter;
        public Vector2 position;
        public Vector2 pressPosition;
        public Vector2 delta;
        public Vector2 scrollDelta;
    }

    public interface IEventSystemHandler { }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IBeginDragHandler : IEventSystemHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler : IEventSystemHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }
}
