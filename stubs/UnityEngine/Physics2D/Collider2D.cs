// Stand-in for the game engine: the 2D colliders (a box and a circle take part in the physics) and
// the shape math that the step and the queries use.
using System;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public Collider2D() { Physics2D.Register(this); }

        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }
        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = _gameObject._transform; t != null; t = t._parent)
                    foreach (Component c in t._gameObject._components)
                        if (c is Rigidbody2D body && !body._destroyed) return body;
                return null;
            }
        }

        // The collider's shape in world space; false for colliders that take no part.
        internal virtual bool GetShape(out Shape2D shape) { shape = default(Shape2D); return false; }

        internal Vector2 WorldCenter { get { return transform.TransformPoint(offset); } }

        internal bool IsLive { get { return !_destroyed && enabled && _gameObject != null && _gameObject.activeInHierarchy; } }
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;

        // Scaled by the lossy scale and turned by the transform's angle about z.
        internal override bool GetShape(out Shape2D shape)
        {
            Vector3 s = transform.lossyScale;
            Quaternion q = transform.rotation;
            float a = q.x == 0f && q.y == 0f ? 2f * Mathf.Atan2(q.z, q.w) : q.eulerAngles.z * Mathf.Deg2Rad;
            shape = new Shape2D { Box = true, C = WorldCenter, H = new Vector2(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y)) * 0.5f, Cos = a == 0f ? 1f : Mathf.Cos(a), Sin = a == 0f ? 0f : Mathf.Sin(a) };
            return true;
        }
    }

    public sealed class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        internal override bool GetShape(out Shape2D shape)
        {
            Vector3 s = transform.lossyScale;
            shape = new Shape2D { C = WorldCenter, R = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)), Cos = 1f };
            return true;
        }
    }

    // A circle (C, R) or a box (centre C, half size H, turned by the angle whose cosine and sine are Cos, Sin).
    internal struct Shape2D
    {
        public bool Box;
        public Vector2 C, H;
        public float R, Cos, Sin;

        public Vector2 Extents
        {
            get { return Box ? new Vector2(Math.Abs(Cos) * H.x + Math.Abs(Sin) * H.y, Math.Abs(Sin) * H.x + Math.Abs(Cos) * H.y) : new Vector2(R, R); }
        }

        private Vector2 LocalDir(Vector2 d) { return new Vector2(d.x * Cos + d.y * Sin, -d.x * Sin + d.y * Cos); }
        private Vector2 WorldDir(Vector2 d) { return new Vector2(d.x * Cos - d.y * Sin, d.x * Sin + d.y * Cos); }

        // The gap between a circle (c, r) and this shape, negative when they overlap; the normal points
        // from this shape towards the circle, the point lies on this shape's surface.
        public float Separation(Vector2 c, float r, out Vector2 normal, out Vector2 point)
        {
            if (!Box)
            {
                Vector2 d = c - C;
                float dist = d.magnitude;
                normal = dist > 1e-6f ? d / dist : Vector2.up;
                point = C + normal * R;
                return dist - R - r;
            }
            Vector2 p = LocalDir(c - C);
            Vector2 q = new Vector2(Mathf.Clamp(p.x, -H.x, H.x), Mathf.Clamp(p.y, -H.y, H.y));
            Vector2 n;
            float sep;
            if (p.x != q.x || p.y != q.y)
            {
                Vector2 d = p - q;
                float dist = d.magnitude;
                n = d / dist;
                sep = dist - r;
            }
            else
            {
                float dx = H.x - Math.Abs(p.x), dy = H.y - Math.Abs(p.y);
                if (dx < dy) { n = new Vector2(Mathf.Sign(p.x), 0f); q.x = n.x * H.x; sep = -dx - r; }
                else { n = new Vector2(0f, Mathf.Sign(p.y)); q.y = n.y * H.y; sep = -dy - r; }
            }
            normal = WorldDir(n);
            point = C + WorldDir(q);
            return sep;
        }

        public bool Overlaps(Shape2D other)
        {
            if (!other.Box) return Separation(other.C, other.R, out _, out _) < 0f;
            if (!Box) return other.Separation(C, R, out _, out _) < 0f;
            Vector2 a = Extents, b = other.Extents;
            return Math.Abs(C.x - other.C.x) < a.x + b.x && Math.Abs(C.y - other.C.y) < a.y + b.y;
        }

        // Sweeps a circle of radius r (0: a ray) from o along the unit direction dir. A circle that starts
        // overlapping hits at distance 0 with the separation normal.
        public bool Cast(Vector2 o, Vector2 dir, float r, out float t, out Vector2 normal, out Vector2 point)
        {
            t = 0f;
            if (Separation(o, r, out normal, out point) < 0f) return true;
            if (!Box)
            {
                if (!RayCircle(o, dir, C, R + r, out t)) return false;
                normal = (o + dir * t - C).normalized;
                point = C + normal * R;
                return true;
            }
            Vector2 lo = LocalDir(o - C), ld = LocalDir(dir);
            float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
            int axis = 0;
            for (int i = 0; i < 2; i++)
            {
                float e = H[i] + r;
                if (Math.Abs(ld[i]) < 1e-9f)
                {
                    if (Math.Abs(lo[i]) > e) return false;
                    continue;
                }
                float t1 = (-e - lo[i]) / ld[i], t2 = (e - lo[i]) / ld[i];
                if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; }
                if (t1 > tMin) { tMin = t1; axis = i; }
                tMax = Math.Min(tMax, t2);
            }
            if (tMax < Math.Max(tMin, 0f)) return false;
            t = Math.Max(tMin, 0f);
            Vector2 h = lo + ld * t, ln, lp;
            if (r > 0f && Math.Abs(h.x) > H.x && Math.Abs(h.y) > H.y)
            {
                // In a corner square of the grown box: the rounded corner decides.
                Vector2 k = new Vector2(Mathf.Sign(h.x) * H.x, Mathf.Sign(h.y) * H.y);
                if (!RayCircle(lo, ld, k, r, out t)) return false;
                ln = (lo + ld * t - k) / r;
                lp = k;
            }
            else
            {
                ln = axis == 0 ? new Vector2(-Mathf.Sign(ld.x), 0f) : new Vector2(0f, -Mathf.Sign(ld.y));
                lp = h - ln * r;
            }
            normal = WorldDir(ln);
            point = C + WorldDir(lp);
            return true;
        }

        private static bool RayCircle(Vector2 o, Vector2 d, Vector2 center, float radius, out float t)
        {
            t = 0f;
            Vector2 m = o - center;
            float b = Vector2.Dot(m, d), c = Vector2.Dot(m, m) - radius * radius;
            if (c > 0f && b > 0f) return false;
            float disc = b * b - c;
            if (disc < 0f) return false;
            t = Math.Max(0f, -b - (float)Math.Sqrt(disc));
            return true;
        }
    }
}
