// Stand-in for the Unity engine, not the engine: 2D bodies, box colliders and the queries the scripts
// make, with no collision response.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        /// <summary>
        /// Moves the transform by velocity x deltaTime each frame.
        /// </summary>
        public Vector2 velocity;
    }

    public abstract class Collider2D : Behaviour
    {
        public abstract Bounds bounds { get; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        public override Bounds bounds => new Bounds { center = transform.position + (Vector3)offset, extents = (Vector3)(size * 0.5f) };
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
    }

    public static class Physics2D
    {
        static IEnumerable<Collider2D> Colliders(int layerMask)
        {
            return Engine.Objects.Where(o => o.activeInHierarchy && (layerMask & (1 << o.layer)) != 0)
                .SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.enabled);
        }

        /// <summary>
        /// The nearest collider of those layers that the segment meets; one holding the origin is
        /// met at distance 0.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            Vector2 d = direction.normalized;
            Collider2D nearest = null;
            float nearestAt = float.MaxValue;
            foreach (Collider2D c in Colliders(layerMask))
            {
                Bounds b = c.bounds;
                float enter = 0;
                float leave = distance;
                if (Slab(origin.x, d.x, b.min.x, b.max.x, ref enter, ref leave) && Slab(origin.y, d.y, b.min.y, b.max.y, ref enter, ref leave) && enter < nearestAt)
                {
                    nearest = c;
                    nearestAt = enter;
                }
            }
            return new RaycastHit2D { collider = nearest };
        }

        static bool Slab(float origin, float direction, float min, float max, ref float enter, ref float leave)
        {
            if (Math.Abs(direction) < 1e-6f)
            {
                return origin >= min && origin <= max;
            }
            float a = (min - origin) / direction;
            float b = (max - origin) / direction;
            enter = Math.Max(enter, Math.Min(a, b));
            leave = Math.Min(leave, Math.Max(a, b));
            return enter <= leave;
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            return OverlapCircleAll(point, radius, layerMask).FirstOrDefault();
        }

        /// <summary>
        /// The colliders of those layers whose box meets the circle.
        /// </summary>
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask)
        {
            return Colliders(layerMask).Where(c =>
            {
                Bounds b = c.bounds;
                Vector2 closest = new Vector2(Math.Clamp(point.x, b.min.x, b.max.x), Math.Clamp(point.y, b.min.y, b.max.y));
                return Vector2.Distance(point, closest) <= radius;
            }).ToArray();
        }
    }
}
