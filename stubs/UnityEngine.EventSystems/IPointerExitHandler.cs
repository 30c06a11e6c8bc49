// Stand-in for UnityEngine.EventSystems.IPointerExitHandler.
namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Unlike Unity's interface, this one does not extend IEventSystemHandler.
    /// </summary>
    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}
