// Stand-in for UnityEngine.Touch.
namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's Touch, three writable fields and nothing more.
    /// </summary>
    public struct Touch
    {
        public int fingerId;
        public TouchPhase phase;
        public Vector2 position;
    }
}
