// Stand-in for UnityEngine.EventSystems.EventSystem: no pointer is ever over the UI for the
// scripts' own touch handling; the example sends the pointer events to the handlers itself.
namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current { get; } = new EventSystem();

        public bool IsPointerOverGameObject(int pointerId)
        {
            return false;
        }
    }
}
