// Stand-in for the Unity engine: Physics. A raycast hits what the player points at (the renderer's
// part); bodies fall and are pushed by forces, rest on what is below them, and colliders that start
// to overlap get OnCollisionEnter.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public static class Physics
    {
        private static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);

        /// <summary>Hits the enabled collider of the object under the pointer, or of the first part of it that has one.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            hitInfo = new RaycastHit();
            GameObject target = Input.pointed;
            if (target == null || !target.InScene || !target.activeInHierarchy) return false;
            foreach (GameObject go in Engine.Hierarchy(target))
            {
                if (!go.activeInHierarchy) continue;
                Collider c = go.components.OfType<Collider>().FirstOrDefault(x => x.enabled && !x.destroyed);
                if (c == null) continue;
                hitInfo.collider = c;
                return true;
            }
            return false;
        }

        public static void IgnoreCollision(Collider collider1, Collider collider2)
        {
            Engine.ignored.Add((collider1, collider2));
            Engine.ignored.Add((collider2, collider1));
        }

        private static List<Collider> Colliders()
        {
            return Engine.AllObjects().SelectMany(go => go.components.OfType<Collider>())
                .Where(c => c.enabled && !c.destroyed).ToList();
        }

        private static bool Overlap(Bounds a, Bounds b)
        {
            return a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y
                && a.min.z < b.max.z && b.min.z < a.max.z;
        }

        /// <summary>One fixed step: moves the bodies, then reports the pairs that began to touch.</summary>
        internal static void Step()
        {
            List<Collider> colliders = Colliders();
            float dt = Time.fixedDeltaTime;
            var now = new HashSet<(Collider, Collider)>();
            foreach (Rigidbody body in Engine.AllObjects().SelectMany(go => go.components.OfType<Rigidbody>()).Where(b => !b.destroyed).ToList())
            {
                if (body.useGravity) body.velocity += gravity * dt;
                body.transform.position += body.velocity * dt;
                Collider own = body.GetComponent<Collider>();
                if (own == null || !own.enabled || body.velocity.y >= 0) continue;
                // Rests on a collider without a body under its centre.
                foreach (Collider other in colliders)
                {
                    if (other.gameObject == body.gameObject || other.GetComponent<Rigidbody>() != null || Engine.ignored.Contains((own, other))) continue;
                    Bounds a = own.bounds, b = other.bounds;
                    if (!Overlap(a, b) || b.center.y > a.center.y) continue;
                    body.transform.position += new Vector3(0, b.max.y - a.min.y, 0);
                    now.Add((own, other)); now.Add((other, own)); // a contact, as Unity reports it
                    body.velocity = new Vector3(body.velocity.x, 0, body.velocity.z);
                }
            }
            var bodies = colliders.Where(c => c.GetComponent<Rigidbody>() != null).ToList();
            foreach (Collider a in bodies)
                foreach (Collider b in colliders)
                {
                    if (a == b || a.gameObject == b.gameObject || Engine.ignored.Contains((a, b))) continue;
                    if (!Overlap(a.bounds, b.bounds)) continue;
                    now.Add((a, b));
                    now.Add((b, a));
                }
            var began = now.Where(p => !Engine.Touching.Contains(p)).ToList();
            Engine.Touching.Clear();
            Engine.Touching.UnionWith(now);
            foreach (var pair in began)
                if (!pair.Item1.destroyed && !pair.Item2.destroyed) Engine.Collide(pair.Item1, pair.Item2);
        }
    }
}
