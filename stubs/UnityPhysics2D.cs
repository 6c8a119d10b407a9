// Stand-in for UnityEngine (Unity 4.6) 2D physics: Rigidbody2D, Collider, Collider2D, BoxCollider2D, CircleCollider2D,
// Collision2D, RaycastHit2D and Physics2D (queries, trigger/collision messages, velocity and gravity, a body pushed out of
// solid colliders that have no body).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Rigidbody2D : Component
    {
        [NonSerialized] public Vector2 velocity;
        public float gravityScale = 1f;
    }

    // the 3D collider, only switched on and off here
    public class Collider : Component
    {
        public bool enabled = true;
    }

    public abstract class Collider2D : Behaviour
    {
        static int lastId;
        [NonSerialized] internal int id = ++lastId;
        public bool isTrigger;
        public Vector2 offset;

        public Rigidbody2D attachedRigidbody { get { return gameObject.GetComponentInParent<Rigidbody2D>(); } }

        internal abstract Physics2D.Shape WorldShape();
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);

        internal override Physics2D.Shape WorldShape()
        {
            Vector3 s = transform.lossyScale;
            Physics2D.Shape sh = new Physics2D.Shape();
            sh.center = offset.x == 0f && offset.y == 0f ? transform.position : transform.TransformPoint(offset);
            // The box stays axis aligned because the transform's rotation is not applied, whereas
            // Unity turns a BoxCollider2D with its transform.
            sh.half = new Vector2(Math.Abs(size.x * s.x) / 2f, Math.Abs(size.y * s.y) / 2f);
            return sh;
        }
    }

    public sealed class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override Physics2D.Shape WorldShape()
        {
            Vector3 s = transform.lossyScale;
            Physics2D.Shape sh = new Physics2D.Shape();
            sh.circle = true;
            sh.center = offset.x == 0f && offset.y == 0f ? transform.position : transform.TransformPoint(offset);
            sh.radius = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
            return sh;
        }
    }

    public class Collision2D
    {
        public Collider2D collider;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public float distance;

        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public static class Physics2D
    {
        public const int AllLayers = -1;
        public static Vector2 gravity = new Vector2(0f, -9.81f);

        internal struct Shape
        {
            public bool circle;
            public Vector2 center;
            public Vector2 half;
            public float radius;
            public Vector2 Min { get { return circle ? center - new Vector2(radius, radius) : center - half; } }
            public Vector2 Max { get { return circle ? center + new Vector2(radius, radius) : center + half; } }
        }

        static HashSet<long> touching = new HashSet<long>();
        static List<Collider2D> colliders = new List<Collider2D>();
        static List<Rigidbody2D> bodies = new List<Rigidbody2D>();

        internal static void Clear()
        {
            touching.Clear();
            colliders.Clear();
            bodies.Clear();
        }

        // scene colliders and rigidbodies, in creation order
        internal static void Register(Component c)
        {
            if (c is Collider2D) { colliders.Add((Collider2D)c); }
            if (c is Rigidbody2D) { bodies.Add((Rigidbody2D)c); }
        }

        static bool IsDestroyed(Component c) { return c.destroyed; }

        static List<Collider2D> Colliders(int layerMask)
        {
            List<Collider2D> list = new List<Collider2D>();
            foreach (Collider2D col in colliders)
            {
                if (!col.destroyed && (layerMask & (1 << col.gameObjectValue.layer)) != 0 && col.enabled && col.gameObjectValue.activeInHierarchy)
                {
                    list.Add(col);
                }
            }
            return list;
        }

        // one fixed step: rigidbodies move, then new overlaps send OnTriggerEnter2D / OnCollisionEnter2D
        internal static void Simulate(float dt)
        {
            colliders.RemoveAll(IsDestroyed);
            bodies.RemoveAll(IsDestroyed);
            foreach (Rigidbody2D rb in bodies.ToArray())
            {
                if (rb.destroyed || !rb.gameObjectValue.activeInHierarchy) { continue; }
                // Every active body falls by gravity and moves. This stub has no mass, drag,
                // kinematic mode or rotation, unlike Unity's Rigidbody2D.
                rb.velocity = rb.velocity + gravity * (rb.gravityScale * dt);
                rb.transform.position = rb.transform.position + (Vector3)(rb.velocity * dt);
            }

            List<Collider2D> cols = Colliders(AllLayers);
            Shape[] shapes = new Shape[cols.Count];
            for (int i = 0; i < cols.Count; i++) { shapes[i] = cols[i].WorldShape(); }
            int[] order = new int[cols.Count];
            float[] minX = new float[cols.Count];
            for (int i = 0; i < order.Length; i++) { order[i] = i; minX[i] = shapes[i].Min.x; }
            Array.Sort(minX, order);

            HashSet<long> now = new HashSet<long>();
            List<Collider2D[]> entered = new List<Collider2D[]>();
            for (int oi = 0; oi < order.Length; oi++)
            {
                int i = order[oi];
                float maxX = shapes[i].Max.x;
                for (int oj = oi + 1; oj < order.Length && minX[oj] <= maxX; oj++)
                {
                    int j = order[oj];
                    // Any two overlapping colliders count here, even when neither has a rigidbody,
                    // whereas Unity sends no trigger or collision message between two colliders
                    // that both lack one.
                    if (!Overlap(shapes[i], shapes[j]) || Ignored(cols[i], cols[j])) { continue; }
                    int a = Math.Min(cols[i].id, cols[j].id), b = Math.Max(cols[i].id, cols[j].id);
                    long key = ((long)a << 32) | (uint)b;
                    now.Add(key);
                    if (!touching.Contains(key)) { entered.Add(new Collider2D[] { cols[i], cols[j] }); }
                }
            }
            touching = now;

            // Only enter messages are sent. Unity also sends OnTriggerStay2D, OnTriggerExit2D,
            // OnCollisionStay2D and OnCollisionExit2D, which this stub never does.
            foreach (Collider2D[] pair in entered)
            {
                Collider2D a = pair[0], b = pair[1];
                if (a.isTrigger || b.isTrigger)
                {
                    Engine.SendCollisionMessage(a.gameObject, "OnTriggerEnter2D", b);
                    Engine.SendCollisionMessage(b.gameObject, "OnTriggerEnter2D", a);
                }
                else
                {
                    Collision2D ca = new Collision2D();
                    ca.collider = b;
                    Engine.SendCollisionMessage(a.gameObject, "OnCollisionEnter2D", ca);
                    Collision2D cb = new Collision2D();
                    cb.collider = a;
                    Engine.SendCollisionMessage(b.gameObject, "OnCollisionEnter2D", cb);
                }
            }
            PushOut(cols, shapes);
        }

        // a body's solid box does not pass into a solid box of no body (walls, ground): it is pushed back out the
        // shorter way and stops moving that way
        static void PushOut(List<Collider2D> cols, Shape[] shapes)
        {
            for (int i = 0; i < cols.Count; i++)
            {
                // Only solid boxes with a body are pushed, and only out of solid boxes without
                // one. Circles, and two bodies, pass through each other here, while Unity resolves
                // contacts between all solid colliders.
                Rigidbody2D rb = cols[i].isTrigger || shapes[i].circle ? null : cols[i].attachedRigidbody;
                if (rb == null) { continue; }
                Shape a = cols[i].WorldShape();
                for (int j = 0; j < cols.Count; j++)
                {
                    Shape b = shapes[j];
                    if (cols[j].isTrigger || b.circle || !Overlap(a, b) || cols[j].attachedRigidbody != null) { continue; }
                    float dx = a.half.x + b.half.x - Math.Abs(a.center.x - b.center.x);
                    float dy = a.half.y + b.half.y - Math.Abs(a.center.y - b.center.y);
                    Vector2 push = dx < dy ? new Vector2(Math.Sign(a.center.x - b.center.x) * dx, 0f) : new Vector2(0f, Math.Sign(a.center.y - b.center.y) * dy);
                    if (push.x != 0f) { rb.velocity.x = 0f; }
                    if (push.y != 0f) { rb.velocity.y = 0f; }
                    rb.transform.position = rb.transform.position + (Vector3)push;
                    a.center = a.center + push;
                }
            }
        }

        // colliders of one body never touch each other: same object, parent and child, or the same rigidbody
        static bool Ignored(Collider2D a, Collider2D b)
        {
            Transform ta = a.transform, tb = b.transform;
            if (ta.IsChildOf(tb) || tb.IsChildOf(ta)) { return true; }
            Rigidbody2D ra = a.attachedRigidbody;
            return ra != null && ra == b.attachedRigidbody;
        }

        static bool Overlap(Shape a, Shape b)
        {
            if (a.circle && b.circle)
            {
                float r = a.radius + b.radius;
                return (a.center - b.center).sqrMagnitude <= r * r;
            }
            if (a.circle) { return CircleBox(a, b); }
            if (b.circle) { return CircleBox(b, a); }
            return Math.Abs(a.center.x - b.center.x) <= a.half.x + b.half.x && Math.Abs(a.center.y - b.center.y) <= a.half.y + b.half.y;
        }

        static bool CircleBox(Shape c, Shape box)
        {
            Vector2 p = Closest(box, c.center);
            return (p - c.center).sqrMagnitude <= c.radius * c.radius;
        }

        // the point of the shape nearest to p
        static Vector2 Closest(Shape s, Vector2 p)
        {
            if (s.circle)
            {
                Vector2 d = p - s.center;
                if (d.sqrMagnitude <= s.radius * s.radius) { return p; }
                return s.center + d.normalized * s.radius;
            }
            return new Vector2(Mathf.Clamp(p.x, s.center.x - s.half.x, s.center.x + s.half.x), Mathf.Clamp(p.y, s.center.y - s.half.y, s.center.y + s.half.y));
        }

        // first t in [0, dist] where origin + dir * t is inside the shape grown by (grow, grow) or by radius grow; -1 if none
        static float Sweep(Shape s, Vector2 origin, Vector2 dir, float dist, Vector2 grow)
        {
            if (s.circle)
            {
                float r = s.radius + Math.Max(grow.x, grow.y);
                Vector2 m = origin - s.center;
                float c = m.sqrMagnitude - r * r;
                if (c <= 0f) { return 0f; }
                float bq = Vector2.Dot(m, dir);
                float disc = bq * bq - c;
                if (bq > 0f || disc < 0f) { return -1f; }
                float t = -bq - (float)Math.Sqrt(disc);
                return t <= dist ? t : -1f;
            }
            float tmin = 0f, tmax = dist;
            for (int axis = 0; axis < 2; axis++)
            {
                float o = axis == 0 ? origin.x : origin.y;
                float d = axis == 0 ? dir.x : dir.y;
                float lo = (axis == 0 ? s.center.x - s.half.x - grow.x : s.center.y - s.half.y - grow.y);
                float hi = (axis == 0 ? s.center.x + s.half.x + grow.x : s.center.y + s.half.y + grow.y);
                if (Math.Abs(d) < 1e-9f)
                {
                    if (o < lo || o > hi) { return -1f; }
                    continue;
                }
                float t1 = (lo - o) / d, t2 = (hi - o) / d;
                if (t1 > t2) { float tt = t1; t1 = t2; t2 = tt; }
                tmin = Math.Max(tmin, t1);
                tmax = Math.Min(tmax, t2);
                if (tmin > tmax) { return -1f; }
            }
            return tmin;
        }

        // shape cast of a box (half extents grow, axis aligned in a frame turned by angle) or circle along dir
        static List<RaycastHit2D> Cast(Vector2 origin, Vector2 grow, bool circle, float angle, Vector2 direction, float distance, int layerMask)
        {
            List<RaycastHit2D> hits = new List<RaycastHit2D>();
            Vector2 dir = direction.normalized;
            if (dir == Vector2.zero) { distance = 0f; }
            Quaternion toLocal = Quaternion.Euler(0f, 0f, -angle);
            Quaternion toWorld = Quaternion.Euler(0f, 0f, angle);
            Vector2 lo = toLocal * (Vector3)origin;
            Vector2 ld = toLocal * (Vector3)dir;
            foreach (Collider2D c in Colliders(layerMask))
            {
                Shape s = c.WorldShape();
                if (angle != 0f)
                {
                    s.center = toLocal * (Vector3)s.center;
                    if (!s.circle)
                    {
                        float cs = Math.Abs(Mathf.Cos(angle * Mathf.Deg2Rad)), sn = Math.Abs(Mathf.Sin(angle * Mathf.Deg2Rad));
                        // In a turned frame each box is replaced by the axis aligned box that
                        // holds it, so a cast can hit slightly outside the real box, unlike
                        // Unity's exact test.
                        s.half = new Vector2(cs * s.half.x + sn * s.half.y, sn * s.half.x + cs * s.half.y);
                    }
                }
                if (circle && !s.circle)
                {
                    // box against a circle: exact test near the corners
                    float tb = Sweep(s, lo, ld, distance, grow);
                    if (tb < 0f) { continue; }
                    Vector2 at = lo + ld * tb;
                    Shape moving = new Shape();
                    moving.circle = true;
                    moving.radius = grow.x;
                    moving.center = at;
                    // The circle-against-box distance is found by stepping forward a tenth of the
                    // radius plus 0.001 at a time, so it can overshoot the true contact by up to
                    // one step, whereas Unity computes the contact exactly.
                    float step = grow.x * 0.1f + 1e-3f;
                    while (!Overlap(moving, s) && tb <= distance)
                    {
                        tb += step;
                        moving.center = lo + ld * tb;
                    }
                    if (tb > distance) { continue; }
                    hits.Add(Hit(c, s, lo + ld * tb, tb, toWorld));
                    continue;
                }
                float t = Sweep(s, lo, ld, distance, grow);
                if (t < 0f) { continue; }
                hits.Add(Hit(c, s, lo + ld * t, t, toWorld));
            }
            hits.Sort(CompareDistance);
            return hits;
        }

        static RaycastHit2D Hit(Collider2D c, Shape s, Vector2 at, float t, Quaternion toWorld)
        {
            RaycastHit2D h = new RaycastHit2D();
            h.collider = c;
            h.point = toWorld * (Vector3)Closest(s, at);
            h.distance = t;
            return h;
        }

        static int CompareDistance(RaycastHit2D a, RaycastHit2D b) { return a.distance.CompareTo(b.distance); }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            List<RaycastHit2D> hits = Cast(origin, Vector2.zero, false, 0f, direction, distance, layerMask);
            if (hits.Count == 0) { return new RaycastHit2D(); }
            RaycastHit2D h = hits[0];
            h.point = origin + direction.normalized * h.distance;
            return h;
        }

        public static RaycastHit2D[] CircleCastAll(Vector2 origin, float radius, Vector2 direction, float distance, int layerMask)
        {
            return Cast(origin, new Vector2(radius, radius), true, 0f, direction, distance, layerMask).ToArray();
        }

        public static RaycastHit2D BoxCast(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance, int layerMask)
        {
            List<RaycastHit2D> hits = Cast(origin, size * 0.5f, false, angle, direction, distance, layerMask);
            return hits.Count > 0 ? hits[0] : new RaycastHit2D();
        }
    }
}
