// Stand-in for UnityEngine.EventSystems: the pointer event data and the handler interfaces; a host
// or a test delivers the pointer events.
namespace UnityEngine.EventSystems
{
    public class BaseEventData { }

    public class PointerEventData : BaseEventData
    {
        public GameObject pointerEnter;
    }

    public interface IEventSystemHandler { }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}
