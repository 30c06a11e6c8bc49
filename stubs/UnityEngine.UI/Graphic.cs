// Stand-in for UnityEngine.UI.Graphic: what a UI element shows.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }
}
