// Stand-in for UnityEngine.AI.NavMeshPath: kept, never read.
namespace UnityEngine.AI
{
    public sealed class NavMeshPath
    {
    }
}
