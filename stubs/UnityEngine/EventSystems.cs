// Stand-in for the Unity engine's UnityEngine.EventSystems: the pointer data and the EventTrigger base whose handlers scripts override.
namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public class EventTrigger : MonoBehaviour
    {
        public virtual void OnPointerDown(PointerEventData eventData)
        {
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
        }
    }
}
