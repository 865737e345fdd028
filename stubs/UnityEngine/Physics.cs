// Stand-in for Unity's physics: rigid bodies pushed by forces, gravity down to the ground plane
// y = 0, drag, axis-aligned box colliders, OverlapSphere and trigger enter and exit.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force,
        Impulse
    }

    public class Rigidbody : Component
    {
        private Vector3 force;
        private Vector3 impulse;

        public Vector3 velocity { get; set; }
        public float mass { get; set; } = 1;
        public float drag { get; set; }
        public bool useGravity { get; set; } = true;

        /// <summary>
        /// A force acts over the next physics step; an impulse changes the velocity at once.
        /// </summary>
        public void AddForce(Vector3 value, ForceMode mode = ForceMode.Force)
        {
            if (mode == ForceMode.Force)
                force += value;
            else
                impulse += value;
        }

        internal void Step(float seconds)
        {
            var v = velocity + (force * seconds + impulse) / mass;
            force = impulse = Vector3.zero;
            if (useGravity)
                v.y -= Physics.Gravity * seconds;
            v *= System.Math.Max(0, 1 - drag * seconds);
            var p = transform.position + v * seconds;
            // Colliders never push bodies apart here; only the plane y = 0 stops a fall, unlike
            // Unity, where non-trigger colliders block each other.
            if (p.y < 0)
            {
                p.y = 0;
                v.y = System.Math.Max(0, v.y);
            }
            transform.position = p;
            velocity = v;
        }
    }

    public abstract class Collider : Component
    {
        public bool isTrigger { get; set; }

        internal abstract (Vector3 min, Vector3 max) Bounds();

        internal bool Overlaps(Collider other)
        {
            var (min, max) = Bounds();
            var (otherMin, otherMax) = other.Bounds();
            return min.x <= otherMax.x && max.x >= otherMin.x && min.y <= otherMax.y && max.y >= otherMin.y
                && min.z <= otherMax.z && max.z >= otherMin.z;
        }

        internal float DistanceTo(Vector3 point)
        {
            var (min, max) = Bounds();
            var closest = new Vector3(System.Math.Clamp(point.x, min.x, max.x), System.Math.Clamp(point.y, min.y, max.y), System.Math.Clamp(point.z, min.z, max.z));
            return Vector3.Distance(point, closest);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = new(1, 1, 1);

        internal override (Vector3 min, Vector3 max) Bounds()
        {
            var middle = transform.position + center;
            return (middle - size / 2, middle + size / 2);
        }
    }

    public static class Physics
    {
        internal const float Gravity = 9.81f;
        internal static readonly HashSet<(Collider body, Collider trigger)> overlaps = new();

        /// <summary>
        /// The colliders of active objects whose box lies within the radius of the point.
        /// </summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return Engine.Active<Collider>().Where(c => c.DistanceTo(position) <= radius).ToArray();
        }

        internal static void Step(float seconds)
        {
            var bodies = Engine.Active<Rigidbody>().ToList();
            bodies.ForEach(b => b.Step(seconds));
            var triggers = Engine.Active<Collider>().Where(c => c.isTrigger).ToList();
            // Each body counts only its first collider, and a trigger pairs only with a body's
            // collider, so a trigger on a body meeting a non-trigger collider without a body sends
            // nothing, unlike Unity, which uses every collider and needs a rigidbody on either
            // side.
            var now = new HashSet<(Collider body, Collider trigger)>(
                from body in bodies.Select(b => b.GetComponent<Collider>()).Where(c => c is not null)
                from trigger in triggers
                where trigger.gameObject != body.gameObject && body.Overlaps(trigger)
                select (body, trigger));
            foreach (var (body, trigger) in now.Except(overlaps).ToList())
            {
                Engine.SendToAll(body.gameObject, "OnTriggerEnter", trigger);
                Engine.SendToAll(trigger.gameObject, "OnTriggerEnter", body);
            }
            foreach (var (body, trigger) in overlaps.Except(now).Where(p => p.body && p.trigger).ToList())
            {
                Engine.SendToAll(body.gameObject, "OnTriggerExit", trigger);
                Engine.SendToAll(trigger.gameObject, "OnTriggerExit", body);
            }
            overlaps.Clear();
            overlaps.UnionWith(now);
        }
    }
}
