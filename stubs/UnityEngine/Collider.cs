// Stand-in for UnityEngine.Collider: a simple shape in world space, a box or a segment with a
// radius (a sphere is a segment of no length).
namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center;

        internal abstract Vector3 start { get; }
        internal abstract Vector3 end { get; }
        internal abstract float shapeRadius { get; }
        /// <summary> Half the size of a box along its own axes; none for a segment. </summary>
        internal virtual Vector3 halfSize { get { return Vector3.zero; } }
        internal bool isBox { get { return this is BoxCollider; } }

        /// <summary> Half the size of the box that holds the shape along the world's axes. </summary>
        internal Vector3 extents
        {
            get
            {
                Vector3 h = halfSize;
                Vector3 x = transform.rotation * new Vector3(h.x, 0, 0);
                Vector3 y = transform.rotation * new Vector3(0, h.y, 0);
                Vector3 z = transform.rotation * new Vector3(0, 0, h.z);
                return new Vector3(Mathf.Abs(x.x) + Mathf.Abs(y.x) + Mathf.Abs(z.x), Mathf.Abs(x.y) + Mathf.Abs(y.y) + Mathf.Abs(z.y), Mathf.Abs(x.z) + Mathf.Abs(y.z) + Mathf.Abs(z.z));
            }
        }

        internal Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody body = t.GetComponent<Rigidbody>();
                    if (body != null)
                    {
                        return body;
                    }
                }
                return null;
            }
        }

        internal float scale
        {
            get
            {
                Vector3 s = Vector3.one;
                for (Transform t = transform; t != null; t = t.parent)
                {
                    s = Vector3.Scale(s, t.localScale);
                }
                return Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
            }
        }

        /// <summary> Distance from a point to the shape; 0 or less inside it. </summary>
        internal float Distance(Vector3 p)
        {
            if (isBox)
            {
                Vector3 q = Quaternion.Inverse(transform.rotation) * (p - start);
                Vector3 e = halfSize;
                Vector3 d = new Vector3(Mathf.Max(Mathf.Abs(q.x) - e.x, 0f), Mathf.Max(Mathf.Abs(q.y) - e.y, 0f), Mathf.Max(Mathf.Abs(q.z) - e.z, 0f));
                return d.magnitude;
            }
            Vector3 a = start;
            Vector3 ab = end - a;
            float len = Vector3.Dot(ab, ab);
            float t = len > 0f ? Mathf.Clamp01(Vector3.Dot(p - a, ab) / len) : 0f;
            return (p - (a + ab * t)).magnitude - shapeRadius;
        }

        /// <summary> Whether the shapes overlap, or come within margin of each other. </summary>
        internal bool Overlaps(Collider other, float margin = 0f)
        {
            Vector3 a = start;
            Vector3 b = other.start;
            float reach = (end - a).magnitude + shapeRadius + extents.magnitude + (other.end - b).magnitude + other.shapeRadius + other.extents.magnitude;
            if ((a - b).magnitude > reach + margin)
            {
                return false;
            }
            if (isBox && other.isBox)
            {
                Vector3 d = start - other.start;
                Vector3 e = extents + other.extents + Vector3.one * margin;
                return Mathf.Abs(d.x) <= e.x && Mathf.Abs(d.y) <= e.y && Mathf.Abs(d.z) <= e.z;
            }
            Collider seg = isBox ? other : this;
            Collider shape = isBox ? this : other;
            for (int i = 0; i <= 8; i++)
            {
                Vector3 p = Vector3.Lerp(seg.start, seg.end, i / 8f);
                if (shape.Distance(p) <= seg.shapeRadius + margin)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary> Distance along a ray to the shape's surface; none when the ray starts inside. </summary>
        internal bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, out float distance)
        {
            distance = 0f;
            if (Distance(origin) <= 0f)
            {
                return false;
            }
            float step = Mathf.Max(0.002f, Mathf.Min(shapeRadius > 0f ? shapeRadius : extents.magnitude, 0.05f) / 4f);
            for (float d = 0f; d <= maxDistance; d += step)
            {
                float gap = Distance(origin + direction * d);
                if (gap <= 0f)
                {
                    distance = d;
                    return true;
                }
                d += Mathf.Max(0f, gap - step);
            }
            return false;
        }
    }
}
