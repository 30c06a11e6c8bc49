// Stand-in for UnityEngine.YieldInstruction: what a coroutine may wait on.
namespace UnityEngine
{
    public class YieldInstruction
    {
    }
}
