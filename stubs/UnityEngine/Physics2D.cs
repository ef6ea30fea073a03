// Stand-in for the Unity engine's 2D physics: colliders with bounds from their transform, bodies moved
// by their velocity, overlap queries, and the trigger and collision messages of each physics step.
// No forces, gravity or solving: overlapping colliders are reported, never pushed apart.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;

        public void MovePosition(Vector2 position) => transform.position = new Vector3(position.x, position.y, transform.position.z);
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        /// <summary>The body this collider moves with: the nearest Rigidbody2D on its object or a parent.</summary>
        public Rigidbody2D attachedRigidbody => gameObject.GetComponentInParent<Rigidbody2D>();

        public abstract Bounds bounds { get; }

        internal Vector3 center => transform.TransformPoint(offset);

        internal static Vector3 AbsScale(Transform t) =>
            new Vector3(Mathf.Abs(t.lossyScale.x), Mathf.Abs(t.lossyScale.y), Mathf.Abs(t.lossyScale.z));
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        public override Bounds bounds => new Bounds(center, Vector3.Scale(new Vector3(size.x, size.y, 0), AbsScale(transform)));
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal float worldRadius => radius * Mathf.Max(AbsScale(transform).x, AbsScale(transform).y);
        public override Bounds bounds => new Bounds(center, new Vector3(2 * worldRadius, 2 * worldRadius, 0));
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public static class Physics2D
    {
        static readonly HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2, bool ignore = true)
        {
            if (ignore) { ignored.Add((collider1, collider2)); ignored.Add((collider2, collider1)); }
            else { ignored.Remove((collider1, collider2)); ignored.Remove((collider2, collider1)); }
        }

        /// <summary>Every enabled collider on an active object within the circle, on a layer the mask holds.</summary>
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = -1) =>
            Colliders().Where(c => (layerMask & 1 << c.gameObject.layer) != 0 && Overlap(point, radius, c)).ToArray();

        static List<Collider2D> Colliders() =>
            Engine.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Collider2D>()).Where(c => c.enabled).ToList();

        static bool Overlap(Vector3 point, float radius, Collider2D c)
        {
            if (c is CircleCollider2D circle) return ((Vector2)(point - circle.center)).magnitude <= radius + circle.worldRadius;
            Bounds b = c.bounds;
            Vector2 closest = new Vector2(Mathf.Clamp(point.x, b.min.x, b.max.x), Mathf.Clamp(point.y, b.min.y, b.max.y));
            return (closest - (Vector2)point).magnitude <= radius;
        }

        static bool Overlap(Collider2D a, Collider2D b)
        {
            if (a is CircleCollider2D ca) return Overlap(ca.center, ca.worldRadius, b);
            if (b is CircleCollider2D cb) return Overlap(cb.center, cb.worldRadius, a);
            Bounds x = a.bounds, y = b.bounds;
            return x.min.x < y.max.x && y.min.x < x.max.x && x.min.y < y.max.y && y.min.y < x.max.y;
        }

        /// <summary>One step: bodies move by their velocity, then every pair of colliders on two bodies, or on one
        /// body and none, that starts, keeps or stops touching raises its Enter, Stay or Exit message, trigger or
        /// collision.</summary>
        internal static void Simulate(float deltaTime)
        {
            foreach (Rigidbody2D body in Engine.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Rigidbody2D>()))
                body.transform.position += (Vector3)body.velocity * deltaTime;

            List<Collider2D> colliders = Colliders();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Rigidbody2D body = a.attachedRigidbody, otherBody = b.attachedRigidbody;
                    if (body == otherBody || ignored.Contains((a, b)) || !Overlap(a, b)) continue;
                    now.Add((a, b));
                    string stage = touching.Contains((a, b)) || touching.Contains((b, a)) ? "Stay" : "Enter";
                    Dispatch(a, b, stage);
                }
            foreach ((Collider2D a, Collider2D b) in touching.Where(p => !now.Contains(p) && !now.Contains((p.Item2, p.Item1))).ToList())
                if (a.alive && b.alive) Dispatch(a, b, "Exit");
            touching = now;
        }

        /// <summary>As the engine does by default: a collider turned off ends its contacts, with their Exit messages.</summary>
        internal static void Disabled(Collider2D collider)
        {
            foreach ((Collider2D a, Collider2D b) in touching.Where(p => p.Item1 == collider || p.Item2 == collider).ToList())
            {
                touching.Remove((a, b));
                if (a.alive && b.alive) Dispatch(a, b, "Exit");
            }
        }

        static void Dispatch(Collider2D a, Collider2D b, string stage)
        {
            bool trigger = a.isTrigger || b.isTrigger;
            Send(a, b, trigger, stage);
            Send(b, a, trigger, stage);
        }

        static void Send(Collider2D self, Collider2D other, bool trigger, string stage)
        {
            object argument = trigger ? (object)other : new Collision2D { collider = other };
            string message = (trigger ? "OnTrigger" : "OnCollision") + stage + "2D";
            var receivers = new List<GameObject> { self.gameObject };
            Rigidbody2D body = self.attachedRigidbody;
            if (body != null && body.gameObject != self.gameObject) receivers.Add(body.gameObject);
            foreach (MonoBehaviour script in receivers.SelectMany(g => g.GetComponents<MonoBehaviour>()).ToList())
                if (script.awoken && script.alive && self.alive && other.alive) Engine.Call(script, message, argument);
        }

        internal static void Clear()
        {
            ignored.Clear();
            touching.Clear();
        }
    }
}
