// A stand-in for the Unity engine: the EventSystem keeps the selected object; no pointer or
// navigation events are sent.
namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        // the last one enabled
        public static EventSystem current { get; set; }
        public GameObject currentSelectedGameObject { get; private set; }

        public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;

        void OnEnable() => current = this;
        void OnDisable() { if (current == this) current = null; }
    }

    public class BaseEventData { }
    public interface IEventSystemHandler { }
    public interface ICancelHandler : IEventSystemHandler { void OnCancel(BaseEventData eventData); }
}
