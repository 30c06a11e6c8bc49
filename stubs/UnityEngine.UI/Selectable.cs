// Stand-in for UnityEngine.UI.Selectable.
namespace UnityEngine.UI
{
    public class Selectable : Behaviour
    {
        /// <summary> The Image on the same object, as the engine's default target graphic. </summary>
        public Image image
        {
            get { return GetComponent<Image>(); }
        }
    }
}
