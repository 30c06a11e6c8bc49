// Stand-in for UnityEngine.SkinnedMeshRenderer: it holds materials; nothing renders.
namespace UnityEngine
{
    public sealed class SkinnedMeshRenderer : Renderer
    {
    }
}
