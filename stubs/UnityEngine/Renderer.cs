// Stand-in for UnityEngine.Renderer: it holds materials; nothing renders.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public Material[] materials = new Material[0];
    }
}
