// Stand-in for UnityEngine.Events.UnityEventBase.
namespace UnityEngine.Events
{
    public abstract class UnityEventBase
    {
    }
}
