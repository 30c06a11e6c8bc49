// Stand-in for UnityEngine.AudioClip: a blank placeholder sound.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
    }
}
