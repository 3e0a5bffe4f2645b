// Stand-in for Unity's 2D physics: Collider2D shapes (box, circle, polygon, edge), Rigidbody2D, Physics2D queries
// (OverlapPointAll, RaycastAll) and the per-frame step that moves rigidbodies by their velocity and sends
// OnTriggerEnter2D/Stay2D/Exit2D when shapes start, keep or stop overlapping (at least one of the two a trigger).
// Colliders on the same object or moving with the same Rigidbody2D do not meet. Messages go to each collider's own
// object. A pair ends without Exit when one of its colliders is switched off (enabled = false): the game expects it
// (the TV keeps the NPC whose hidden original it tracks; RoleControl ends the box's NPC timer itself). No forces, no
// collision response (solid colliders do not stop a moving body).
// Shapes are taken flat (x, y) from their transform's position/rotation/lossyScale.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;

        // World shape of this collider for the current frame (points in x, y).
        internal abstract Shape2D WorldShape();

        internal Vector2 ToWorld(Vector2 local)
        {
            Vector3 p = transform.TransformPoint(new Vector3(local.x, local.y, 0f));
            return new Vector2(p.x, p.y);
        }

        internal Vector2[] ToWorld(Vector2[] local)
        {
            Vector2[] w = new Vector2[local == null ? 0 : local.Length];
            for (int i = 0; i < w.Length; i++) w[i] = ToWorld(local[i]);
            return w;
        }

        // The Rigidbody2D this collider moves with: on its object or on a parent.
        internal Rigidbody2D AttachedBody()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                Rigidbody2D b = t.GetComponent<Rigidbody2D>();
                if (b != null) return b;
            }
            return null;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);

        internal override Shape2D WorldShape()
        {
            float hx = size.x / 2f, hy = size.y / 2f;
            return Shape2D.Polygon(ToWorld(new Vector2[] {
                new Vector2(-hx, -hy), new Vector2(hx, -hy), new Vector2(hx, hy), new Vector2(-hx, hy) }));
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override Shape2D WorldShape()
        {
            Vector3 s = transform.lossyScale;
            float scale = Math.Max(Math.Abs(s.x), Math.Abs(s.y));
            return Shape2D.Circle(ToWorld(Vector2.zero), radius * scale);
        }
    }

    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points = new Vector2[0];

        internal override Shape2D WorldShape() { return Shape2D.Polygon(ToWorld(points)); }
    }

    // An open chain of segments: it has no inside.
    public class EdgeCollider2D : Collider2D
    {
        public Vector2[] points = new Vector2[0];

        internal override Shape2D WorldShape() { return Shape2D.Chain(ToWorld(points)); }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~(1 << 2);   // all layers but "Ignore Raycast"

        // Trigger pairs that overlapped in the last step.
        static Dictionary<long, Collider2D[]> touching = new Dictionary<long, Collider2D[]>();

        // All enabled colliders of active objects, with their world shapes.
        internal static List<KeyValuePair<Collider2D, Shape2D>> ActiveShapes()
        {
            List<KeyValuePair<Collider2D, Shape2D>> list = new List<KeyValuePair<Collider2D, Shape2D>>();
            foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
            {
                if (c == null || !c.enabled || !c.gameObject.activeInHierarchy) continue;
                list.Add(new KeyValuePair<Collider2D, Shape2D>(c, c.WorldShape()));
            }
            return list;
        }

        // whether the mask holds layer 0 (Default), the layer of every object: nothing sets another
        static bool InMask(int layerMask) { return (layerMask & 1) != 0; }

        // Colliders whose shape holds the point, nearest the camera (smallest z) first.
        public static Collider2D[] OverlapPointAll(Vector2 point) { return OverlapPointAll(point, DefaultRaycastLayers); }

        public static Collider2D[] OverlapPointAll(Vector2 point, int layerMask)
        {
            List<Collider2D> found = new List<Collider2D>();
            if (!InMask(layerMask)) return found.ToArray();
            foreach (KeyValuePair<Collider2D, Shape2D> e in ActiveShapes())
                if (e.Value.Contains(point)) found.Add(e.Key);
            found.Sort((a, b) => a.transform.position.z.CompareTo(b.transform.position.z));
            return found.ToArray();
        }

        // Every collider the ray meets within distance, nearest first; one that holds the origin is met at 0.
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance) { return RaycastAll(origin, direction, distance, DefaultRaycastLayers); }

        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            Vector2 dir = direction.normalized;
            if (float.IsInfinity(distance) || distance > 1e6f) distance = 1e6f;
            Vector2 end = origin + dir * distance;
            List<RaycastHit2D> hits = new List<RaycastHit2D>();
            if (!InMask(layerMask)) return hits.ToArray();
            foreach (KeyValuePair<Collider2D, Shape2D> e in ActiveShapes())
            {
                float t;
                if (e.Value.Raycast(origin, end, out t))
                {
                    RaycastHit2D h = new RaycastHit2D();
                    h.collider = e.Key;
                    h.distance = t * distance;
                    hits.Add(h);
                }
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }

        // One physics frame (called by the player loop): rigidbodies move by velocity * dt, then trigger messages.
        internal static void Step(float dt)
        {
            foreach (Rigidbody2D b in Object.FindObjectsOfType<Rigidbody2D>())
            {
                if (b == null || !b.gameObject.activeInHierarchy) continue;
                if (b.velocity.x == 0f && b.velocity.y == 0f) continue;
                Transform t = b.transform;
                t.position = t.position + new Vector3(b.velocity.x * dt, b.velocity.y * dt, 0f);
            }

            List<KeyValuePair<Collider2D, Shape2D>> shapes = ActiveShapes();
            int n = shapes.Count;
            Rigidbody2D[] bodies = new Rigidbody2D[n];
            for (int i = 0; i < n; i++) bodies[i] = shapes[i].Key.AttachedBody();

            Dictionary<long, Collider2D[]> now = new Dictionary<long, Collider2D[]>();
            for (int i = 0; i < n; i++)
            {
                Collider2D a = shapes[i].Key;
                if (!a.isTrigger) continue;
                for (int j = 0; j < n; j++)
                {
                    Collider2D b = shapes[j].Key;
                    if (j == i || (j < i && b.isTrigger)) continue;   // each pair once
                    if (ReferenceEquals(a.gameObject, b.gameObject)) continue;
                    if (bodies[i] != null && ReferenceEquals(bodies[i], bodies[j])) continue;
                    if (!shapes[i].Value.Overlaps(shapes[j].Value)) continue;
                    now[Key(a, b)] = a.GetInstanceID() < b.GetInstanceID() ? new Collider2D[] { a, b } : new Collider2D[] { b, a };
                }
            }

            Dictionary<long, Collider2D[]> before = touching;
            touching = now;
            foreach (KeyValuePair<long, Collider2D[]> p in before)
                if (!now.ContainsKey(p.Key) && p.Value[0].enabled && p.Value[1].enabled) Send(p.Value, "OnTriggerExit2D");
            foreach (KeyValuePair<long, Collider2D[]> p in now)
                Send(p.Value, before.ContainsKey(p.Key) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
        }

        static long Key(Collider2D a, Collider2D b)
        {
            long x = a.GetInstanceID(), y = b.GetInstanceID();
            if (x > y) { long t = x; x = y; y = t; }
            return (x << 32) | (uint)y;
        }

        static void Send(Collider2D[] pair, string message)
        {
            // a destroyed collider takes its pairs with it, without messages
            Collider2D a = pair[0], b = pair[1];
            if (a == null || b == null) return;
            if (a.gameObject.activeInHierarchy) a.gameObject.SendMessage(message, b, SendMessageOptions.DontRequireReceiver);
            if (a != null && b != null && b.gameObject.activeInHierarchy) b.gameObject.SendMessage(message, a, SendMessageOptions.DontRequireReceiver);
        }
    }

    // Host hook for a mouse click (the start's `click X Y`): OnMouseDown goes to the object of the nearest collider
    // (smallest z) holding the world point. Returns false when no collider holds it.
    public static class Physics2DClick
    {
        public static bool SendMouseDown(Vector2 worldPoint)
        {
            Collider2D[] hit = Physics2D.OverlapPointAll(worldPoint);
            if (hit.Length == 0) return false;
            hit[0].gameObject.SendMessage("OnMouseDown", null, SendMessageOptions.DontRequireReceiver);
            return true;
        }
    }

    // Flat geometry of one collider: a closed polygon, an open chain of segments, or a circle.
    internal class Shape2D
    {
        internal enum Kind { Polygon, Chain, Circle }
        internal Kind kind;
        internal Vector2[] pts;
        internal Vector2 c;
        internal float r;
        internal float minX, minY, maxX, maxY;

        internal static Shape2D Polygon(Vector2[] p) { Shape2D s = new Shape2D(); s.kind = Kind.Polygon; s.pts = p; s.Box(); return s; }
        internal static Shape2D Chain(Vector2[] p) { Shape2D s = new Shape2D(); s.kind = Kind.Chain; s.pts = p; s.Box(); return s; }
        internal static Shape2D Circle(Vector2 c, float r)
        {
            Shape2D s = new Shape2D(); s.kind = Kind.Circle; s.c = c; s.r = r; s.pts = new Vector2[0];
            s.minX = c.x - r; s.maxX = c.x + r; s.minY = c.y - r; s.maxY = c.y + r;
            return s;
        }

        void Box()
        {
            minX = minY = float.PositiveInfinity; maxX = maxY = float.NegativeInfinity;
            foreach (Vector2 p in pts)
            {
                minX = Math.Min(minX, p.x); maxX = Math.Max(maxX, p.x);
                minY = Math.Min(minY, p.y); maxY = Math.Max(maxY, p.y);
            }
        }

        bool Empty { get { return kind == Kind.Polygon ? pts.Length < 3 : kind == Kind.Chain ? pts.Length < 2 : false; } }

        // Segments: polygon edges (closed) or chain links (open).
        int SegmentCount { get { return kind == Kind.Polygon ? pts.Length : Math.Max(0, pts.Length - 1); } }
        Vector2 SegA(int i) { return pts[i]; }
        Vector2 SegB(int i) { return pts[(i + 1) % pts.Length]; }

        internal bool Contains(Vector2 p)
        {
            if (Empty) return false;
            if (p.x < minX || p.x > maxX || p.y < minY || p.y > maxY) return false;
            switch (kind)
            {
                case Kind.Circle: return (p - c).sqrMagnitude <= r * r;
                case Kind.Polygon: return InPolygon(pts, p);
                default: return false;
            }
        }

        internal bool Overlaps(Shape2D o)
        {
            if (Empty || o.Empty) return false;
            if (maxX < o.minX || o.maxX < minX || maxY < o.minY || o.maxY < minY) return false;
            if (kind == Kind.Circle && o.kind == Kind.Circle) return (c - o.c).sqrMagnitude <= (r + o.r) * (r + o.r);
            if (kind == Kind.Circle) return o.OverlapsCircle(c, r);
            if (o.kind == Kind.Circle) return OverlapsCircle(o.c, o.r);
            // polygon/chain against polygon/chain
            for (int i = 0; i < SegmentCount; i++)
                for (int j = 0; j < o.SegmentCount; j++)
                    if (SegmentsCross(SegA(i), SegB(i), o.SegA(j), o.SegB(j))) return true;
            if (o.kind == Kind.Polygon && InPolygon(o.pts, pts[0])) return true;
            if (kind == Kind.Polygon && InPolygon(pts, o.pts[0])) return true;
            return false;
        }

        bool OverlapsCircle(Vector2 center, float radius)
        {
            if (kind == Kind.Polygon && InPolygon(pts, center)) return true;
            for (int i = 0; i < SegmentCount; i++)
                if (SegmentDistanceSq(SegA(i), SegB(i), center) <= radius * radius) return true;
            return false;
        }

        // Segment from a to b; t is the fraction along it of the first meeting (0 when a is inside).
        internal bool Raycast(Vector2 a, Vector2 b, out float t)
        {
            t = float.PositiveInfinity;
            if (Empty) return false;
            if (Math.Max(a.x, b.x) < minX || Math.Min(a.x, b.x) > maxX || Math.Max(a.y, b.y) < minY || Math.Min(a.y, b.y) > maxY) return false;
            if (Contains(a)) { t = 0f; return true; }
            if (kind == Kind.Circle)
            {
                Vector2 d = b - a, f = a - c;
                float qa = Vector2.Dot(d, d), qb = 2f * Vector2.Dot(f, d), qc = Vector2.Dot(f, f) - r * r;
                float disc = qb * qb - 4f * qa * qc;
                if (qa == 0f || disc < 0f) return false;
                float t1 = (-qb - (float)Math.Sqrt(disc)) / (2f * qa);
                if (t1 < 0f || t1 > 1f) return false;
                t = t1;
                return true;
            }
            bool hit = false;
            for (int i = 0; i < SegmentCount; i++)
            {
                float s;
                if (SegmentHit(a, b, SegA(i), SegB(i), out s) && s < t) { t = s; hit = true; }
            }
            return hit;
        }

        static float Cross(Vector2 a, Vector2 b) { return a.x * b.y - a.y * b.x; }

        static bool InPolygon(Vector2[] poly, Vector2 p)
        {
            bool inside = false;
            for (int i = 0, j = poly.Length - 1; i < poly.Length; j = i++)
            {
                if ((poly[i].y > p.y) != (poly[j].y > p.y) &&
                    p.x < (poly[j].x - poly[i].x) * (p.y - poly[i].y) / (poly[j].y - poly[i].y) + poly[i].x)
                    inside = !inside;
            }
            return inside;
        }

        static bool SegmentsCross(Vector2 p1, Vector2 p2, Vector2 q1, Vector2 q2)
        {
            float s;
            return SegmentHit(p1, p2, q1, q2, out s);
        }

        // Where segment a-b meets segment c-d, as a fraction along a-b.
        static bool SegmentHit(Vector2 a, Vector2 b, Vector2 c, Vector2 d, out float s)
        {
            s = 0f;
            Vector2 r = b - a, q = d - c;
            float den = Cross(r, q);
            if (Math.Abs(den) < 1e-12f)
            {
                // parallel: touching only if collinear and overlapping
                if (Math.Abs(Cross(c - a, r)) > 1e-9f) return false;
                float rr = Vector2.Dot(r, r);
                if (rr == 0f) return false;
                float t0 = Vector2.Dot(c - a, r) / rr, t1 = Vector2.Dot(d - a, r) / rr;
                float lo = Math.Min(t0, t1), hi = Math.Max(t0, t1);
                if (hi < 0f || lo > 1f) return false;
                s = Math.Max(0f, lo);
                return true;
            }
            float t = Cross(c - a, q) / den;
            float u = Cross(c - a, r) / den;
            if (t < 0f || t > 1f || u < 0f || u > 1f) return false;
            s = t;
            return true;
        }

        static float SegmentDistanceSq(Vector2 a, Vector2 b, Vector2 p)
        {
            Vector2 ab = b - a;
            float len = Vector2.Dot(ab, ab);
            float t = len == 0f ? 0f : Mathf.Clamp01(Vector2.Dot(p - a, ab) / len);
            Vector2 q = a + ab * t;
            return (p - q).sqrMagnitude;
        }
    }
}
