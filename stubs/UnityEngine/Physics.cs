// Plain stand-in of the game engine (not the engine itself): box colliders, bodies that fall and stop,
// collision messages, ray and sphere tests, with only the members that the scripts in src/ call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Mass 1: AddForce(f) adds f x 0.02 to the velocity.</summary>
    public class Rigidbody : Component
    {
        internal Vector3 velocity;
        public bool useGravity { get; set; } = true;
        /// <summary>
        /// Unlike Unity, which applies forces during the next physics step, this changes the
        /// velocity at once, so code that reads velocity right after the call already sees the
        /// change.
        /// </summary>
        public void AddForce(Vector3 force) { velocity = velocity + force * 0.02f; }
    }

    /// <summary>Every collider is a box around its transform's position, not turned.</summary>
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        internal virtual Vector3 Size { get { return new Vector3(1, 1, 1); } }
        internal Vector3 Half { get { return Size * 0.5f; } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = new Vector3(1, 1, 1);
        internal override Vector3 Size { get { return size; } }
    }

    /// <summary>A 1 x 2 x 1 box that moves where it is told, through anything.</summary>
    public class CharacterController : Collider
    {
        internal override Vector3 Size { get { return new Vector3(1, 2, 1); } }
        public void Move(Vector3 motion) { transform.position = transform.position + motion; }
        /// <summary>
        /// Unlike Unity's SimpleMove, this applies no gravity and keeps the y part of the speed.
        /// </summary>
        public void SimpleMove(Vector3 speed) { Move(speed * Time.deltaTime); }
    }

    public struct ContactPoint
    {
        public Collider otherCollider { get; internal set; }
    }

    public class Collision
    {
        public ContactPoint[] contacts { get; internal set; }
        public Vector3 relativeVelocity { get; internal set; }
        public GameObject gameObject { get; internal set; }
    }

    public struct RaycastHit
    {
        public Transform transform { get; internal set; }
    }

    public static class Physics
    {
        const float Gravity = 9.81f, Touch = 0.01f, Inside = 1e-4f;
        internal static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        static List<Collider> Colliders()
        {
            return Host.Live().SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled && !c.destroyed).ToList();
        }

        static Rigidbody Body(Component c) { return c.gameObject.GetComponent<Rigidbody>(); }

        static bool Overlap(Vector3 a, Vector3 ha, Vector3 b, Vector3 hb, float margin)
        {
            for (int i = 0; i < 3; i++)
                if (Math.Abs(a[i] - b[i]) >= ha[i] + hb[i] + margin) return false;
            return true;
        }

        /// <summary>One fixed step: bodies fall and move, stop on colliders without a body, and both sides of a
        /// pair of colliders that start or stop touching get OnCollisionEnter or OnCollisionExit.</summary>
        internal static void Step()
        {
            List<Collider> all = Colliders();
            var impacts = new Dictionary<GameObject, Vector3>();
            foreach (Rigidbody body in Host.Live().Select(g => g.GetComponent<Rigidbody>()).Where(b => b != null))
            {
                Collider own = body.gameObject.GetComponent<Collider>();
                Vector3 half = own != null && own.enabled ? own.Half : Vector3.zero;
                Vector3 v = body.velocity, pos = body.transform.position;
                // Physics runs once per frame with Time.deltaTime (1/30 s), not on Unity's
                // separate fixed timestep.
                if (body.useGravity) v.y -= Gravity * Time.deltaTime;
                Vector3 move = v * Time.deltaTime;
                int steps = Math.Max(1, (int)Math.Ceiling(move.magnitude / 0.1f));
                // Only colliders on objects without a Rigidbody block a body, so two bodies pass
                // through each other and only get the touch messages, unlike Unity, where they
                // push apart.
                var walls = all.Where(c => c.gameObject != body.gameObject && Body(c) == null).ToList();
                // A body that stands inside a wall is first pushed out the shortest way.
                foreach (Collider w in walls.Where(w => Overlap(pos, half, w.transform.position, w.Half, -Inside)))
                {
                    Vector3 c = w.transform.position;
                    int axis = Enumerable.Range(0, 3).OrderBy(i => half[i] + w.Half[i] - Math.Abs(pos[i] - c[i])).First();
                    pos[axis] = c[axis] + (pos[axis] < c[axis] ? -1 : 1) * (half[axis] + w.Half[axis]);
                }
                for (int s = 0; s < steps; s++)
                    for (int axis = 0; axis < 3; axis++)
                    {
                        if (move[axis] == 0) continue;
                        Vector3 next = pos;
                        next[axis] += move[axis] / steps;
                        Collider wall = walls.FirstOrDefault(w => Overlap(next, half, w.transform.position, w.Half, -Inside) && !Overlap(pos, half, w.transform.position, w.Half, -Inside));
                        if (wall != null)
                        {
                            next[axis] = wall.transform.position[axis] + (move[axis] > 0 ? -1 : 1) * (wall.Half[axis] + half[axis]);
                            impacts[body.gameObject] = v;
                            v[axis] = 0;
                            move[axis] = 0;
                        }
                        pos = next;
                    }
                body.transform.position = pos;
                body.velocity = v;
            }

            var now = new HashSet<(Collider, Collider)>();
            foreach (Collider a in all.Where(c => Body(c) != null))
                foreach (Collider b in all)
                    if (a != b && a.gameObject != b.gameObject && !(Body(b) != null && now.Contains((b, a)))
                        && Overlap(a.transform.position, a.Half, b.transform.position, b.Half, Touch))
                        now.Add((a, b));
            // Only Enter and Exit are sent; unlike Unity, OnCollisionStay is never sent while a
            // pair keeps touching.
            foreach (var pair in now.Where(p => !contacts.Contains(p) && !contacts.Contains((p.Item2, p.Item1))).ToList())
            {
                Vector3 rel = Velocity(pair.Item1, impacts) - Velocity(pair.Item2, impacts);
                Tell(pair.Item1, pair.Item2, "OnCollisionEnter", rel);
                Tell(pair.Item2, pair.Item1, "OnCollisionEnter", rel * -1);
            }
            foreach (var pair in contacts.Where(p => !now.Contains(p) && !now.Contains((p.Item2, p.Item1))).ToList())
            {
                Tell(pair.Item1, pair.Item2, "OnCollisionExit", Vector3.zero);
                Tell(pair.Item2, pair.Item1, "OnCollisionExit", Vector3.zero);
            }
            contacts = now;
        }

        static Vector3 Velocity(Collider c, Dictionary<GameObject, Vector3> impacts)
        {
            Rigidbody body = Body(c);
            return body == null ? Vector3.zero : impacts.TryGetValue(c.gameObject, out Vector3 v) ? v : body.velocity;
        }

        static void Tell(Collider self, Collider other, string message, Vector3 relative)
        {
            if (self.destroyed || self.gameObject.destroyed) return;
            var collision = new Collision { contacts = new[] { new ContactPoint { otherCollider = other } }, relativeVelocity = relative, gameObject = other.gameObject };
            foreach (MonoBehaviour b in self.gameObject.components.OfType<MonoBehaviour>().ToList()) Host.Send(b, message, collision);
        }

        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = default(RaycastHit);
            float best = maxDistance;
            foreach (Collider c in Colliders())
            {
                // Because near starts at 0, a collider that holds the ray's origin is hit at
                // distance 0, unlike Unity, where a raycast does not detect colliders whose inside
                // it starts from.
                float near = 0, far = best;
                Vector3 centre = c.transform.position, half = c.Half;
                bool missed = false;
                for (int i = 0; i < 3 && !missed; i++)
                {
                    float lo = centre[i] - half[i] - ray.origin[i], hi = centre[i] + half[i] - ray.origin[i], d = ray.direction[i];
                    if (Math.Abs(d) < 1e-9f) { missed = lo > 0 || hi < 0; continue; }
                    float t1 = lo / d, t2 = hi / d;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                    missed = near > far;
                }
                if (!missed && near <= best) { best = near; hit = new RaycastHit { transform = c.transform }; }
            }
            return hit.transform != null;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return Colliders().Where(c =>
            {
                Vector3 centre = c.transform.position, half = c.Half, d = Vector3.zero;
                for (int i = 0; i < 3; i++) d[i] = Math.Max(0, Math.Abs(position[i] - centre[i]) - half[i]);
                return d.magnitude <= radius;
            }).ToArray();
        }
    }
}
