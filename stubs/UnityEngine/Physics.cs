// Stand-in for UnityEngine.Physics: rays against the simple shapes, bodies moved by their
// velocity, along each axis that no solid collider stops, and trigger and collision messages each fixed step
// (two solid colliders touch within a millimetre).
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics
    {
        public const float touch = 0.001f;
        private static HashSet<(Collider, Collider, bool)> contacts = new HashSet<(Collider, Collider, bool)>();

        private static List<Collider> colliders
        {
            get
            {
                List<Collider> found = new List<Collider>();
                foreach (GameObject go in Engine.objects)
                {
                    // Only the first collider that GetComponent finds on each object is taken, and
                    // only while it is enabled, so further colliders on that object are never hit
                    // or touched. Unity counts each collider.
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
                if (c.gameObject.layer != 2 && c.Raycast(origin, direction.normalized, maxDistance, out float d) && d < best)
                {
                    best = d;
                    hitInfo = new RaycastHit { collider = c, distance = d };
                }
            }
            return hitInfo.collider != null;
        }

        internal static void Step()
        {
            List<Collider> all = colliders;
            foreach (GameObject go in Engine.objects.ToArray())
            {
                Rigidbody body = go.GetComponent<Rigidbody>();
                if (body != null && go.activeInHierarchy && body.velocity.magnitude > 0f)
                {
                    Collider own = go.GetComponent<Collider>();
                    List<Collider> before = Blocking(own, all);
                    // useGravity is never read, so a body keeps its velocity and nothing falls. In
                    // Unity, a body with useGravity set speeds up downward each step.
                    Vector3 v = body.velocity;
                    Vector3[] axes = { Vector3.right * v.x, Vector3.up * v.y, Vector3.forward * v.z };
                    body.velocity = Vector3.zero;
                    foreach (Vector3 part in axes)
                    {
                        go.transform.position += part * Engine.fixedTime;
                        if (Blocking(own, all).Exists(c => !before.Contains(c)))
                        {
                            go.transform.position -= part * Engine.fixedTime;
                        }
                        else
                        {
                            body.velocity += part;
                        }
                    }
                }
            }
            HashSet<(Collider, Collider, bool)> now = new HashSet<(Collider, Collider, bool)>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i];
                    Collider b = all[j];
                    Rigidbody body = a.attachedRigidbody;
                    bool trigger = a.isTrigger || b.isTrigger;
                    // Pairs with no Rigidbody at all still get messages here. Unity sends trigger
                    // and collision messages only when at least one of the two colliders has a
                    // Rigidbody.
                    if ((body == null || body != b.attachedRigidbody) && a.Overlaps(b, trigger ? 0f : touch))
                    {
                        now.Add((a, b, trigger));
                        // A solid pair gets OnCollisionStay from its first step on and never gets
                        // OnCollisionEnter. Unity sends OnCollisionEnter when contact begins.
                        string message = trigger ? (contacts.Contains((a, b, true)) ? "OnTriggerStay" : "OnTriggerEnter") : "OnCollisionStay";
                        Tell(a, b, message, trigger);
                    }
                }
            }
            foreach ((Collider a, Collider b, bool trigger) in contacts)
            {
                if (!now.Contains((a, b, trigger)))
                {
                    Tell(a, b, trigger ? "OnTriggerExit" : "OnCollisionExit", trigger);
                }
            }
            contacts = now;
        }

        /// <summary> The solid colliders of other bodies that a solid collider overlaps. </summary>
        private static List<Collider> Blocking(Collider own, List<Collider> all)
        {
            List<Collider> found = new List<Collider>();
            if (own != null && own.enabled && !own.isTrigger)
            {
                foreach (Collider c in all)
                {
                    if (!c.isTrigger && c.attachedRigidbody != own.attachedRigidbody && c.Overlaps(own))
                    {
                        found.Add(c);
                    }
                }
            }
            return found;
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
}
