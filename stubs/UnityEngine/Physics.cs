// Stand-in for UnityEngine.Physics: rays against the simple shapes, bodies moved by their
// velocity, and trigger and collision messages each fixed step.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics
    {
        private static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        private static List<Collider> colliders
        {
            get
            {
                List<Collider> found = new List<Collider>();
                foreach (GameObject go in Engine.objects)
                {
                    Collider c = go.GetComponent<Collider>();
                    if (c != null && c.enabled && go.activeInHierarchy)
                    {
                        found.Add(c);
                    }
                }
                return found;
            }
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            float best = float.MaxValue;
            foreach (Collider c in colliders)
            {
                if (c.Raycast(origin, direction.normalized, maxDistance, out float d) && d < best)
                {
                    best = d;
                    hitInfo = new RaycastHit { collider = c, distance = d, point = origin + direction.normalized * d };
                }
            }
            return hitInfo.collider != null;
        }

        internal static void Step()
        {
            foreach (GameObject go in Engine.objects.ToArray())
            {
                Rigidbody body = go.GetComponent<Rigidbody>();
                if (body != null && go.activeInHierarchy)
                {
                    go.transform.position += body.velocity * Engine.fixedTime;
                }
            }
            List<Collider> all = colliders;
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i];
                    Collider b = all[j];
                    Rigidbody body = a.attachedRigidbody;
                    if ((body == null || body != b.attachedRigidbody) && a.Overlaps(b))
                    {
                        now.Add((a, b));
                        bool trigger = a.isTrigger || b.isTrigger;
                        string message = trigger ? (contacts.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter") : "OnCollisionStay";
                        Tell(a, b, message, trigger);
                    }
                }
            }
            foreach ((Collider a, Collider b) in contacts)
            {
                if (!now.Contains((a, b)))
                {
                    Tell(a, b, a.isTrigger || b.isTrigger ? "OnTriggerExit" : "OnCollisionExit", a.isTrigger || b.isTrigger);
                }
            }
            contacts = now;
        }

        private static void Tell(Collider a, Collider b, string message, bool trigger)
        {
            Send(a, message, trigger ? (object)b : new Collision { collider = b });
            Send(b, message, trigger ? (object)a : new Collision { collider = a });
        }

        private static void Send(Collider to, string message, object other)
        {
            if (!to || !to.gameObject.activeInHierarchy)
            {
                return;
            }
            List<GameObject> targets = new List<GameObject> { to.gameObject };
            Rigidbody body = to.attachedRigidbody;
            if (body != null && body.gameObject != to.gameObject)
            {
                targets.Add(body.gameObject);
            }
            foreach (GameObject go in targets)
            {
                foreach (Component c in go.components.ToArray())
                {
                    Engine.Send(c, message, other);
                }
            }
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
        public Vector3 point;
    }

    public class Collision
    {
        public Collider collider;
    }
}
