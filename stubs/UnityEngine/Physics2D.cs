// Stand-in for Unity's 2D physics (Unity engine): colliders, rigidbodies that keep their values
// (nothing moves them), overlap queries and a contact step that sends trigger and collision
// messages when two colliders start or stop overlapping. No forces are simulated.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezeRotation = 4 }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1f;
        public float gravityScale = 1f;
        public bool isKinematic;
        public bool simulated = true;
        public RigidbodyConstraints2D constraints;

        /// <summary>
        /// The velocity changes at once here; Unity applies an added force only in its next physics
        /// step, so velocity read right after the call still shows the old value.
        /// </summary>
        public void AddForce(Vector2 force) { velocity += force / mass * Time.fixedDeltaTime; }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }

        internal Vector2 Center { get { return transform.TransformPoint(offset); } }
        internal Vector2 Scale { get { Vector3 s = transform.lossyScale; return new Vector2(Mathf.Abs(s.x), Mathf.Abs(s.y)); } }

        internal virtual Vector2 HalfSize { get { return Vector2.zero; } }
        internal virtual bool IsCircle { get { return false; } }
        internal float Radius { get { return HalfSize.x; } }

        internal bool Overlaps(Vector2 point, float radius)
        {
            Vector2 c = Center;
            Vector2 h = HalfSize;
            if (IsCircle) return Vector2.Distance(c, point) <= h.x + radius;
            Vector2 nearest = new Vector2(Mathf.Clamp(point.x, c.x - h.x, c.x + h.x), Mathf.Clamp(point.y, c.y - h.y, c.y + h.y));
            return Vector2.Distance(nearest, point) <= radius;
        }

        internal bool Overlaps(Collider2D other)
        {
            if (other.IsCircle) return Overlaps(other.Center, other.Radius);
            if (IsCircle) return other.Overlaps(Center, Radius);
            // Two boxes are compared axis-aligned, ignoring the transform's rotation (only the
            // center follows it), while a Unity box collider turns with its object.
            Vector2 a = Center, b = other.Center, ha = HalfSize, hb = other.HalfSize;
            return Mathf.Abs(a.x - b.x) <= ha.x + hb.x && Mathf.Abs(a.y - b.y) <= ha.y + hb.y;
        }

        internal bool Active
        {
            get
            {
                Rigidbody2D body = attachedRigidbody;
                return IsAlive() && enabled && gameObject.IsScene && gameObject.activeInHierarchy && (body == null || body.simulated);
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2 HalfSize { get { Vector2 s = Scale; return new Vector2(size.x * s.x / 2, size.y * s.y / 2); } }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override bool IsCircle { get { return true; } }
        internal override Vector2 HalfSize { get { Vector2 s = Scale; float r = radius * Mathf.Max(s.x, s.y); return new Vector2(r, r); } }
    }

    /// <summary>
    /// Both are plain boxes here, sized by BoxCollider2D.size, and a lookup for BoxCollider2D also
    /// finds them; in Unity they use their own points and are not box colliders.
    /// </summary>
    public class PolygonCollider2D : BoxCollider2D { }
    public class EdgeCollider2D : BoxCollider2D { }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public Collider2D otherCollider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
        public Rigidbody2D rigidbody { get { return collider.attachedRigidbody; } }
    }

    public static class Physics2D
    {
        private static readonly HashSet<KeyValuePair<Collider2D, Collider2D>> ignored = new HashSet<KeyValuePair<Collider2D, Collider2D>>();
        private static HashSet<KeyValuePair<Collider2D, Collider2D>> touching = new HashSet<KeyValuePair<Collider2D, Collider2D>>();

        private static IEnumerable<Collider2D> Colliders()
        {
            return Host.SceneObjects.SelectMany(g => g.GetComponents<Collider2D>()).Where(c => c.Active).ToList();
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            return OverlapCircleAll(point, radius, layerMask).FirstOrDefault();
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask)
        {
            return Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0 && c.Overlaps(point, radius)).ToArray();
        }

        public static void IgnoreCollision(Collider2D a, Collider2D b) { IgnoreCollision(a, b, true); }

        public static void IgnoreCollision(Collider2D a, Collider2D b, bool ignore)
        {
            if (ignore)
            {
                ignored.Add(new KeyValuePair<Collider2D, Collider2D>(a, b));
                ignored.Add(new KeyValuePair<Collider2D, Collider2D>(b, a));
            }
            else
            {
                ignored.Remove(new KeyValuePair<Collider2D, Collider2D>(a, b));
                ignored.Remove(new KeyValuePair<Collider2D, Collider2D>(b, a));
            }
        }

        internal static void ContactStep()
        {
            List<Collider2D> all = Colliders().ToList();
            var now = new HashSet<KeyValuePair<Collider2D, Collider2D>>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    Rigidbody2D ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    // isKinematic is not consulted: a kinematic body meeting another kinematic
                    // body, or a collider with no body, gets OnCollision messages here, while
                    // Unity by default reports collisions of a kinematic body only against dynamic
                    // ones.
                    if ((ra == null && rb == null) || (ra != null && ra == rb)) continue;
                    if (ignored.Contains(new KeyValuePair<Collider2D, Collider2D>(a, b)) || !a.Overlaps(b)) continue;
                    var pair = new KeyValuePair<Collider2D, Collider2D>(a, b);
                    now.Add(pair);
                    if (!touching.Contains(pair)) Contact(a, b, "Enter2D");
                }
            }
            foreach (var pair in touching.Where(p => !now.Contains(p)).ToList())
            {
                if (pair.Key.IsAlive() && pair.Value.IsAlive()) Contact(pair.Key, pair.Value, "Exit2D");
            }
            touching = now;
        }

        private static void Contact(Collider2D a, Collider2D b, string phase)
        {
            if (a.isTrigger || b.isTrigger)
            {
                Host.SendToObject(a.gameObject, "OnTrigger" + phase, b);
                Host.SendToObject(b.gameObject, "OnTrigger" + phase, a);
            }
            else
            {
                Host.SendToObject(a.gameObject, "OnCollision" + phase, new Collision2D { collider = b, otherCollider = a });
                Host.SendToObject(b.gameObject, "OnCollision" + phase, new Collision2D { collider = a, otherCollider = b });
            }
        }

        internal static void Reset()
        {
            ignored.Clear();
            touching.Clear();
        }
    }
}
