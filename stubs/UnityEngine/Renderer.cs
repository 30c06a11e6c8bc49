// Stand-in for UnityEngine.Renderer, MeshRenderer and SkinnedMeshRenderer: they hold materials;
// nothing renders.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] materials = new Material[0];
    }

    public sealed class MeshRenderer : Renderer
    {
    }

    public sealed class SkinnedMeshRenderer : Renderer
    {
    }
}
