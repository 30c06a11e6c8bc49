// Stand-in for UnityEngine.RaycastHit: what a ray hit.
namespace UnityEngine
{
    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }
}
