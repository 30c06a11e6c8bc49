// Stand-in for UnityEngine.SphereCollider.
namespace UnityEngine
{
    public sealed class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal override Vector3 start { get { return transform.TransformPoint(center); } }
        internal override Vector3 end { get { return start; } }

        internal override float shapeRadius { get { return radius * scale; } }
    }
}
