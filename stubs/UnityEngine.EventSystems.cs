// Stand-in for UnityEngine.EventSystems (no Unity on this machine): the host taps with the mouse and presses
// buttons by name, so the pointer is never over a UI object here.
namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
        private static EventSystem instance;

        public static EventSystem current { get { return instance ?? (instance = new EventSystem()); } }
        public bool IsPointerOverGameObject() { return false; }
        public bool IsPointerOverGameObject(int pointerId) { return false; }
    }
}
