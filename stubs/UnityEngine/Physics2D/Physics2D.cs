// Stand-in for the game engine: the plain 2D physics world. Each fixed step moves the bodies, pushes
// dynamic circles out of solid boxes and circles, raises the collision and trigger messages, and
// answers the ray, circle-cast and overlap queries.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        private const float kSkin = 0.005f;
        private const float kFarDistance = 100000f;

        private static readonly List<Collider2D> _colliders = new List<Collider2D>();
        private static readonly List<Rigidbody2D> _bodies = new List<Rigidbody2D>();
        private static List<Touch> _touching = new List<Touch>();

        private class Entry
        {
            public Collider2D Collider;
            public Rigidbody2D Body;
            public int Index;
            public Shape2D Shape;
            public Vector2 Min, Max;

            public void SetShape(Shape2D shape)
            {
                Shape = shape;
                Vector2 e = shape.Extents;
                Min = shape.C - e;
                Max = shape.C + e;
            }

            public bool MayOverlap(Entry o) { return Min.x < o.Max.x && o.Min.x < Max.x && Min.y < o.Max.y && o.Min.y < Max.y; }
        }

        // A contact (A: the dynamic body's circle, normal from B towards A) or a trigger overlap.
        private class Touch
        {
            public Collider2D A, B;
            public bool Trigger;
            public Vector2 Point, Normal;
        }

        static Physics2D() { Engine.ResetEvent += Clear; }

        /// <summary>
        /// Fixed for the whole run here; Unity lets scripts assign Physics2D.gravity.
        /// </summary>
        public static Vector2 gravity { get; } = new Vector2(0f, -9.81f);
        /// <summary>
        /// Always true here; Unity lets scripts set it to make queries skip triggers, which Entries
        /// would then leave out.
        /// </summary>
        public static bool queriesHitTriggers { get; } = true;

        internal static void Register(Collider2D collider) { _colliders.Add(collider); }
        internal static void Register(Rigidbody2D body) { _bodies.Add(body); }

        private static void Clear()
        {
            _colliders.Clear();
            _bodies.Clear();
            _touching.Clear();
        }

        #region step

        internal static void Step(float dt)
        {
            if (dt <= 0f) return;
            _colliders.RemoveAll(c => c._destroyed);
            _bodies.RemoveAll(b => b._destroyed);
            Rigidbody2D[] bodies = _bodies.Where(b => b.IsLive).ToArray();
            foreach (Rigidbody2D b in bodies)
                if (b._bodyType != RigidbodyType2D.Dynamic) MoveKinematic(b, dt);
            var current = new List<Touch>();
            List<Entry> entries = Entries(-1, true);
            foreach (Rigidbody2D b in bodies)
                if (b._bodyType == RigidbodyType2D.Dynamic && b.IsLive) MoveDynamic(b, dt, entries, current);
            foreach (Entry e in entries)
                if (!ReferenceEquals(e.Body, null) && e.Body._bodyType == RigidbodyType2D.Dynamic && e.Collider.GetShape(out Shape2D moved)) e.SetShape(moved);
            FindTriggers(entries, current);
            Dispatch(current);
        }

        private static void MoveKinematic(Rigidbody2D b, float dt)
        {
            if (b._bodyType == RigidbodyType2D.Kinematic)
            {
                if (b._hasMovePosition) b.position = b._movePosition;
                else if (b._velocity != Vector2.zero) b.position += b._velocity * dt;
                if (b._hasMoveRotation) b.rotation = b._moveRotation;
            }
            b._hasMovePosition = b._hasMoveRotation = false;
            b._force = Vector2.zero;
        }

        // Integrates gravity and forces, then moves in sub-steps short enough not to pass through
        // thin shapes, pushing the body's circles out of solid shapes along the least separation.
        private static void MoveDynamic(Rigidbody2D b, float dt, List<Entry> entries, List<Touch> touches)
        {
            Vector2 start = b.position, p = b._hasMovePosition ? b._movePosition : start;
            Vector2 v = b._velocity + (gravity * b._gravityScale + b._force) * dt;
            if (b._hasMoveRotation) b.rotation = b._moveRotation;
            b._force = Vector2.zero;
            b._hasMovePosition = b._hasMoveRotation = false;

            // Only the body's non-trigger circles are moved out of contact, and only against
            // static or kinematic shapes: unlike Unity, a dynamic body's box colliders pass
            // through everything and two dynamic bodies never push each other apart.
            List<Entry> circles = entries.Where(e => ReferenceEquals(e.Body, b) && !e.Shape.Box && !e.Collider.isTrigger).ToList();
            List<Entry> solids = entries.Where(e => !e.Collider.isTrigger && !ReferenceEquals(e.Body, b)
                && (ReferenceEquals(e.Body, null) || e.Body._bodyType != RigidbodyType2D.Dynamic)).ToList();
            int steps = 1;
            if (circles.Count > 0)
            {
                float minRadius = Math.Max(circles.Min(e => e.Shape.R), 0.01f);
                steps = Mathf.Clamp(Mathf.CeilToInt(v.magnitude * dt / (0.5f * minRadius)), 1, 32);
            }
            for (int k = 0; k < steps; k++)
            {
                p += v * (dt / steps);
                foreach (Entry circle in circles)
                    foreach (Entry solid in solids)
                    {
                        Vector2 c = circle.Shape.C + (p - start);
                        float reach = circle.Shape.R + kSkin;
                        if (c.x + reach < solid.Min.x || c.x - reach > solid.Max.x || c.y + reach < solid.Min.y || c.y - reach > solid.Max.y) continue;
                        float sep = solid.Shape.Separation(c, circle.Shape.R, out Vector2 normal, out Vector2 point);
                        if (sep > kSkin) continue;
                        Touch t = touches.FirstOrDefault(x => ReferenceEquals(x.A, circle.Collider) && ReferenceEquals(x.B, solid.Collider));
                        if (t == null) touches.Add(t = new Touch { A = circle.Collider, B = solid.Collider });
                        t.Point = point;
                        t.Normal = normal;
                        if (sep >= 0f) continue;
                        p -= normal * sep;
                        float into = Vector2.Dot(v, normal);
                        // Removes only the part of the velocity heading into the surface, so the
                        // body slides on with no friction or bounce; Unity applies the physics
                        // material's friction and bounciness.
                        if (into < 0f) v -= normal * into;
                    }
            }
            b._velocity = v;
            if (p.x != start.x || p.y != start.y) b.position = p;
        }

        // Overlaps where either collider is a trigger and at least one has a body (not the same one).
        private static void FindTriggers(List<Entry> entries, List<Touch> touches)
        {
            List<Entry> triggers = entries.Where(e => e.Collider.isTrigger).ToList();
            for (int i = 0; i < entries.Count; i++)
            {
                Entry a = entries[i];
                if (ReferenceEquals(a.Body, null)) continue;
                foreach (Entry e in a.Collider.isTrigger ? entries : triggers)
                {
                    if (ReferenceEquals(a, e) || ReferenceEquals(a.Body, e.Body) || !a.MayOverlap(e)) continue;
                    // A pair of two bodies' colliders is met twice: keep it once.
                    if (!ReferenceEquals(e.Body, null) && e.Index < i) continue;
                    if (a.Shape.Overlaps(e.Shape)) touches.Add(new Touch { A = a.Collider, B = e.Collider, Trigger = true });
                }
            }
        }

        // Enter for new touches, Stay for kept ones, then Exit for those that ended (or whose collider
        // was disabled, deactivated or destroyed).
        private static void Dispatch(List<Touch> current)
        {
            List<Touch> previous = _touching;
            _touching = current;
            foreach (Touch t in current)
            {
                bool kept = previous.Any(o => o.Trigger == t.Trigger
                    && ((ReferenceEquals(o.A, t.A) && ReferenceEquals(o.B, t.B)) || (t.Trigger && ReferenceEquals(o.A, t.B) && ReferenceEquals(o.B, t.A))));
                Raise(t, kept ? "Stay2D" : "Enter2D", true);
            }
            foreach (Touch o in previous)
                if (!current.Any(t => t.Trigger == o.Trigger
                    && ((ReferenceEquals(o.A, t.A) && ReferenceEquals(o.B, t.B)) || (t.Trigger && ReferenceEquals(o.A, t.B) && ReferenceEquals(o.B, t.A)))))
                    Raise(o, "Exit2D", false);
        }

        private static void Raise(Touch t, string phase, bool withContacts)
        {
            if (t.Trigger)
            {
                Send(t.A, "OnTrigger" + phase, t.B);
                Send(t.B, "OnTrigger" + phase, t.A);
                return;
            }
            Send(t.A, "OnCollision" + phase, new Collision2D(t.B, Contacts(t, t.Normal, t.B, withContacts)));
            Send(t.B, "OnCollision" + phase, new Collision2D(t.A, Contacts(t, -t.Normal, t.A, withContacts)));
        }

        private static ContactPoint2D[] Contacts(Touch t, Vector2 normal, Collider2D collider, bool any)
        {
            if (!any) return new ContactPoint2D[0];
            return new[] { new ContactPoint2D { point = t.Point, normal = normal, collider = collider } };
        }

        // Calls the message on every MonoBehaviour of the collider's object and of its body's object, by
        // name, with the argument or none, as the engine does (disabled scripts get it too).
        private static void Send(Collider2D target, string method, object argument)
        {
            if (!target || !target._gameObject.activeInHierarchy) return;
            GameObject go = target._gameObject;
            Rigidbody2D body = target.attachedRigidbody;
            SendTo(go, method, argument);
            if (body != null && body._gameObject != go && body._gameObject.activeInHierarchy) SendTo(body._gameObject, method, argument);
        }

        private static void SendTo(GameObject go, string method, object argument)
        {
            foreach (Component c in go._components.ToArray())
            {
                if (!(c is MonoBehaviour) || c._destroyed || !go.activeInHierarchy) continue;
                if (Engine.FindMethod(c.GetType(), method, 1) != null) Engine.Call(c, method, argument);
                else if (Engine.FindMethod(c.GetType(), method, 0) != null) Engine.Call(c, method);
            }
        }

        #endregion

        #region queries

        // The live colliders with a shape on the layers of the mask, in the order they were made.
        private static List<Entry> Entries(int layerMask, bool withTriggers)
        {
            var list = new List<Entry>();
            foreach (Collider2D c in _colliders)
            {
                if (!c.IsLive || (layerMask & (1 << c._gameObject.layer)) == 0 || (c.isTrigger && !withTriggers)) continue;
                Rigidbody2D body = c.attachedRigidbody;
                if ((body != null && !body._simulated) || !c.GetShape(out Shape2D shape)) continue;
                var entry = new Entry { Collider = c, Body = body, Index = list.Count };
                entry.SetShape(shape);
                list.Add(entry);
            }
            return list;
        }

        private static List<RaycastHit2D> Cast(Vector2 origin, float radius, Vector2 direction, float distance, int layerMask)
        {
            // An infinite distance becomes kFarDistance, so shapes farther than 100000 units are
            // never hit, while Unity's infinite query has no such bound.
            float max = float.IsInfinity(distance) ? kFarDistance : Math.Max(distance, 0f);
            Vector2 dir = direction.normalized;
            var hits = new List<RaycastHit2D>();
            foreach (Entry e in Entries(layerMask, queriesHitTriggers))
                if (e.Shape.Cast(origin, dir, radius, out float t, out Vector2 normal, out Vector2 point) && t <= max)
                    hits.Add(new RaycastHit2D { collider = e.Collider, point = point, normal = normal, distance = t });
            return hits.OrderBy(h => h.distance).ToList();
        }

        private static int Fill<T>(List<T> found, T[] results)
        {
            int n = Math.Min(found.Count, results.Length);
            for (int i = 0; i < n; i++) results[i] = found[i];
            return n;
        }

        /// <summary>Hits along a ray, nearest first; returns how many were put in results.</summary>
        public static int RaycastNonAlloc(Vector2 origin, Vector2 direction, RaycastHit2D[] results, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            return Fill(Cast(origin, 0f, direction, distance, layerMask), results);
        }

        public static int CircleCastNonAlloc(Vector2 origin, float radius, Vector2 direction, RaycastHit2D[] results, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            return Fill(Cast(origin, radius, direction, distance, layerMask), results);
        }

        public static int OverlapCircleNonAlloc(Vector2 point, float radius, Collider2D[] results, int layerMask = DefaultRaycastLayers)
        {
            List<Collider2D> found = Entries(layerMask, queriesHitTriggers)
                .Where(e => e.Shape.Separation(point, radius, out _, out _) < 0f).Select(e => e.Collider).ToList();
            return Fill(found, results);
        }

        #endregion
    }
}
