// Stand-in for UnityEngine.EventSystems: the pointer-click handler interface and its event data; no pointer events are raised.
namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler
    {
    }

    public class PointerEventData
    {
    }
}
