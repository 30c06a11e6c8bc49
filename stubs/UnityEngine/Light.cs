// Stand-in for UnityEngine.Light: on while enabled; nothing renders.
namespace UnityEngine
{
    public sealed class Light : Behaviour
    {
    }
}
