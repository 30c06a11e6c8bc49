// Stand-in for UnityEngine.BoxCollider: a box turned with its object.
namespace UnityEngine
{
    public sealed class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        internal override Vector3 start { get { return transform.TransformPoint(center); } }
        internal override Vector3 end { get { return start; } }
        internal override float shapeRadius { get { return 0f; } }

        /// <summary> Half the box's size along its own axes. </summary>
        internal override Vector3 halfSize
        {
            get
            {
                Vector3 s = size;
                for (Transform t = transform; t != null; t = t.parent)
                {
                    s = Vector3.Scale(s, t.localScale);
                }
                return new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)) / 2f;
            }
        }
    }
}
