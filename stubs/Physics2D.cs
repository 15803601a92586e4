// Stand-in for the Unity engine's 2D physics: bodies move by their velocity (no gravity, no collision response);
// colliders are boxes (position + offset, both × scale; rotation ignored) whose overlaps send the trigger and
// collision messages (Host.Physics), and which Raycast and OverlapPoint query.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;
        public float mass = 1;
        // one fixed step of 0.02 s
        public void AddForce(Vector2 force) => velocity += force / mass * 0.02f;
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        internal abstract Vector2 Size { get; }

        internal void Box(out Vector2 min, out Vector2 max)
        {
            var s = transform.lossyScale;
            var half = new Vector2(Size.x * Mathf.Abs(s.x), Size.y * Mathf.Abs(s.y)) / 2;
            Vector2 c = transform.position + new Vector3(offset.x * s.x, offset.y * s.y, 0);
            min = c - half;
            max = c + half;
        }

        internal bool Holds(Vector2 p)
        {
            Box(out var min, out var max);
            return p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y;
        }

        internal bool Overlaps(Collider2D other)
        {
            Box(out var a0, out var a1);
            other.Box(out var b0, out var b1);
            return a0.x <= b1.x && b0.x <= a1.x && a0.y <= b1.y && b0.y <= a1.y;
        }

        internal static List<Collider2D> Live() =>
            Host.objects.Where(g => g.inScene && g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled && !c.destroyed).ToList();
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 Size => size;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override Vector2 Size => new Vector2(radius * 2, radius * 2);
    }

    public struct ContactPoint2D
    {
        public Vector2 point;
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public ContactPoint2D[] contacts { get; internal set; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Transform transform => collider == null ? null : collider.transform;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        // the nearest collider the ray enters, leaving out colliders that hold the origin
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            var length = (float)System.Math.Sqrt(direction.x * direction.x + direction.y * direction.y);
            var d = direction / length;
            var hit = new RaycastHit2D();
            float nearest = distance;
            // Every layer is tested here, while Unity's default mask leaves out the Ignore Raycast
            // layer.
            foreach (var c in Collider2D.Live())
            {
                // By default Unity reports a collider that holds the origin as hit at distance 0.
                // This stub skips it.
                if (c.Holds(origin)) continue;
                c.Box(out var min, out var max);
                float enter = 0, leave = distance;
                if (Slab(origin.x, d.x, min.x, max.x, ref enter, ref leave) && Slab(origin.y, d.y, min.y, max.y, ref enter, ref leave) && enter <= nearest)
                {
                    nearest = enter;
                    hit.collider = c;
                }
            }
            return hit;
        }

        static bool Slab(float o, float d, float min, float max, ref float enter, ref float leave)
        {
            if (d == 0) return o >= min && o <= max;
            float t0 = (min - o) / d, t1 = (max - o) / d;
            if (t0 > t1) (t0, t1) = (t1, t0);
            enter = System.Math.Max(enter, t0);
            leave = System.Math.Min(leave, t1);
            return enter <= leave;
        }

        // a collider whose box holds the point, or null
        public static Collider2D OverlapPoint(Vector2 point) => Collider2D.Live().FirstOrDefault(c => c.Holds(point));
    }
}
