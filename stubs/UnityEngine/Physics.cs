// Stand-in for the Unity engine: plain physics. A BoxCollider is a world-axis box around its object;
// each frame overlapping pairs send OnTriggerEnter/OnTriggerExit (one side a trigger) or OnCollisionEnter
// to both objects, and Raycast finds the nearest box along a ray. No forces, no rigid bodies.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        internal virtual Vector3 Min => transform.position;
        internal virtual Vector3 Max => transform.position;

        public Vector3 ClosestPointOnBounds(Vector3 p) => new Vector3(
            Math.Clamp(p.x, Min.x, Max.x), Math.Clamp(p.y, Min.y, Max.y), Math.Clamp(p.z, Min.z, Max.z));

        internal bool Contains(Vector3 p) => ClosestPointOnBounds(p).Equals(p);

        /// <summary>Empty when the collider is disabled or its object inactive, as in the engine.</summary>
        public Bounds bounds => enabled && gameObject.activeInHierarchy ? new Bounds { min = Min, max = Max } : new Bounds();
    }

    public struct Bounds
    {
        public Vector3 min, max;

        /// <summary>Boxes that only touch don't intersect, as the physics counts no contact for them.</summary>
        public bool Intersects(Bounds b) =>
            min.x < b.max.x && b.min.x < max.x && min.y < b.max.y && b.min.y < max.y && min.z < b.max.z && b.min.z < max.z;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override Vector3 Min => transform.position + center - size / 2;
        internal override Vector3 Max => transform.position + center + size / 2;
    }

    public class Collision
    {
        public Collider collider { get; }

        public Collision(Collider collider) => this.collider = collider;
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Transform transform => collider?.transform;
    }

    public static class Physics
    {
        internal static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        private static List<Collider> Colliders() =>
            EngineLoop.ActiveObjects().SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).OrderBy(c => c.id).ToList();

        internal static void Step()
        {
            List<Collider> all = Colliders();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                    if (all[i].gameObject != all[j].gameObject && all[i].bounds.Intersects(all[j].bounds)) now.Add((all[i], all[j]));

            foreach ((Collider a, Collider b) in now.Where(p => !contacts.Contains(p)).ToList())
            {
                if (!a || !b || !a.enabled || !b.enabled) continue;
                if (a.isTrigger || b.isTrigger)
                {
                    a.SendMessage("OnTriggerEnter", b);
                    if (a && b) b.SendMessage("OnTriggerEnter", a);
                }
                else
                {
                    a.SendMessage("OnCollisionEnter", new Collision(b));
                    if (a && b) b.SendMessage("OnCollisionEnter", new Collision(a));
                }
            }
            // A pair that ends because a collider was disabled, destroyed or deactivated sends nothing.
            foreach ((Collider a, Collider b) in contacts.Where(p => !now.Contains(p)).ToList())
            {
                if (!all.Contains(a) || !all.Contains(b) || !(a.isTrigger || b.isTrigger)) continue;
                a.SendMessage("OnTriggerExit", b);
                if (a && b) b.SendMessage("OnTriggerExit", a);
            }
            contacts.Clear();
            contacts.UnionWith(now);
        }

        /// <summary>The nearest box hit by the ray within maxDistance, skipping a box that holds the ray's origin.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
        {
            hitInfo = default;
            Vector3 d = direction.normalized;
            float best = maxDistance;
            foreach (Collider c in Colliders().Where(c => !c.Contains(origin)))
            {
                float near = 0, far = float.PositiveInfinity;
                for (int axis = 0; axis < 3 && near <= far; axis++)
                {
                    float o = axis == 0 ? origin.x : axis == 1 ? origin.y : origin.z;
                    float v = axis == 0 ? d.x : axis == 1 ? d.y : d.z;
                    float min = axis == 0 ? c.Min.x : axis == 1 ? c.Min.y : c.Min.z;
                    float max = axis == 0 ? c.Max.x : axis == 1 ? c.Max.y : c.Max.z;
                    if (Math.Abs(v) < 1e-6f)
                    {
                        if (o < min || o > max) far = -1;
                        continue;
                    }
                    float t1 = (min - o) / v, t2 = (max - o) / v;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far && near <= best)
                {
                    best = near;
                    hitInfo = new RaycastHit { collider = c };
                }
            }
            return hitInfo.collider != null;
        }
    }
}
