// Stand-in for UnityEngine.EventSystems.IPointerUpHandler.
namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Unlike Unity's interface, this one does not extend IEventSystemHandler.
    /// </summary>
    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}
