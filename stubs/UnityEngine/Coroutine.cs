// Stand-in for UnityEngine.Coroutine: a running coroutine, resumed by the engine's loop.
using System.Collections;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int frame;
    }
}
