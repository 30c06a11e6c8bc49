// Stand-in for UnityEngine.AudioClip: a blank placeholder sound of one second.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public float length = 1f;
    }
}
