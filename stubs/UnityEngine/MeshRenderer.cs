// Stand-in for UnityEngine.MeshRenderer: it holds materials; nothing renders.
namespace UnityEngine
{
    public sealed class MeshRenderer : Renderer
    {
    }
}
