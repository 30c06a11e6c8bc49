// Stand-in for UnityEngine.EventSystems.PointerEventData.
namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        /// <summary>
        /// Unlike Unity's, this class holds no pointer data and ignores eventSystem.
        /// </summary>
        public PointerEventData(EventSystem eventSystem)
        {
        }
    }
}
