// Stand-in for UnityEngine.Rigidbody: velocity moves the body each fixed step; nothing falls.
namespace UnityEngine
{
    public sealed class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
    }
}
