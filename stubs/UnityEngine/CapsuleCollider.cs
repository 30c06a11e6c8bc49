// Stand-in for UnityEngine.CapsuleCollider: upright along the object's own up axis.
namespace UnityEngine
{
    public sealed class CapsuleCollider : Collider
    {
        public float radius = 0.5f;
        public float height = 2f;

        private Vector3 half
        {
            // Always the object's up axis here; Unity's direction setting can choose X or Z.
            get { return transform.up * Mathf.Max(0f, height / 2f - radius) * scale; }
        }

        internal override Vector3 start { get { return transform.TransformPoint(center) - half; } }
        internal override Vector3 end { get { return transform.TransformPoint(center) + half; } }
        internal override float shapeRadius { get { return radius * scale; } }
    }
}
