// A stand-in for the Unity engine: plain 2D triggers (axis-aligned world bounds, no rotation)
// and a 3D ray cast straight into the screen.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        internal virtual void LocalBounds(out Vector2 min, out Vector2 max) { min = max = new Vector2(); }

        /// <summary>The world bounds: local bounds scaled by the lossy scale, moved to the position.</summary>
        internal virtual void WorldBounds(out Vector2 min, out Vector2 max)
        {
            LocalBounds(out Vector2 a, out Vector2 b);
            Vector3 p = transform.position, s = transform.lossyScale;
            float x1 = p.x + s.x * a.x, x2 = p.x + s.x * b.x, y1 = p.y + s.y * a.y, y2 = p.y + s.y * b.y;
            min = new Vector2(Math.Min(x1, x2), Math.Min(y1, y2));
            max = new Vector2(Math.Max(x1, x2), Math.Max(y1, y2));
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1f, 1f);
        internal override void LocalBounds(out Vector2 min, out Vector2 max)
        {
            min = new Vector2(-size.x / 2, -size.y / 2);
            max = new Vector2(size.x / 2, size.y / 2);
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
        /// <summary>
        /// The circle is treated as the square around it, so a point in a corner of that square
        /// counts as inside, while Unity tests the true circle.
        /// </summary>
        internal override void WorldBounds(out Vector2 min, out Vector2 max)
        {
            Vector3 p = transform.position, s = transform.lossyScale;
            float r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
            min = new Vector2(p.x - r, p.y - r);
            max = new Vector2(p.x + r, p.y + r);
        }
    }

    /// <summary>Taken by the bounds of its points (a 1×1 square until set).</summary>
    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points { get; set; } = { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) };
        internal override void LocalBounds(out Vector2 min, out Vector2 max)
        {
            min = new Vector2(float.MaxValue, float.MaxValue);
            max = new Vector2(float.MinValue, float.MinValue);
            foreach (Vector2 v in points)
            {
                min = new Vector2(Math.Min(min.x, v.x), Math.Min(min.y, v.y));
                max = new Vector2(Math.Max(max.x, v.x), Math.Max(max.y, v.y));
            }
            if (points.Length == 0) min = max = new Vector2();
        }
    }

    /// <summary>Colliders under the same Rigidbody2D (on their object or a parent) do not trigger each other.</summary>
    public class Rigidbody2D : Component
    {
        /// <summary>
        /// isKinematic is only stored: nothing here reads it, and no body is moved by forces as in
        /// Unity.
        /// </summary>
        public bool isKinematic { get; set; }
    }

    /// <summary>A 3D collider, found by Physics.Raycast and by the mouse.</summary>
    public class Collider : Behaviour
    {
        internal virtual void WorldBounds(out Vector3 min, out Vector3 max) { min = max = transform.position; }
    }

    public class BoxCollider : Collider
    {
        /// <summary>A unit cube, scaled by the lossy scale, at the position.</summary>
        internal override void WorldBounds(out Vector3 min, out Vector3 max)
        {
            Vector3 p = transform.position, s = transform.lossyScale;
            var h = new Vector3(Math.Abs(s.x) / 2, Math.Abs(s.y) / 2, Math.Abs(s.z) / 2);
            min = p - h; max = p + h;
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public float distance { get; internal set; }
    }

    public static class Physics
    {
        /// <summary>The nearest live, enabled 3D collider whose bounds the ray (pointing along +z) meets within the distance.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            bool found = false;
            foreach (Collider c in Physics2DStep.Live<Collider>())
            {
                c.WorldBounds(out Vector3 min, out Vector3 max);
                Vector3 o = ray.origin;
                if (o.x < min.x || o.x > max.x || o.y < min.y || o.y > max.y || o.z > max.z) continue;
                // An origin inside the box gives a hit at distance 0 here, while Unity's Raycast
                // does not detect colliders that contain its origin.
                float d = Math.Max(0f, min.z - o.z);
                if (d > maxDistance || (found && d >= hitInfo.distance)) continue;
                hitInfo = new RaycastHit { collider = c, distance = d };
                found = true;
            }
            return found;
        }
    }

    /// <summary>The trigger pass made at each fixed step.</summary>
    internal static class Physics2DStep
    {
        static List<(Collider2D a, Collider2D b)> s_Contacts = new List<(Collider2D, Collider2D)>();

        internal static void Reset() => s_Contacts = new List<(Collider2D, Collider2D)>();

        /// <summary>Enabled components of type T on live objects, in creation order.</summary>
        internal static List<T> Live<T>() where T : Behaviour
        {
            var list = new List<T>();
            foreach (GameObject go in Engine.objects)
                if (go.Live)
                    foreach (Component c in go.m_Components)
                        if (c is T t && !c.m_Destroyed && t.enabled) list.Add(t);
            return list;
        }

        static Rigidbody2D Body(Collider2D c)
        {
            for (Transform t = c.transform; (object)t != null; t = t.m_Parent)
            {
                var rb = t.gameObject.GetComponent<Rigidbody2D>();
                if ((object)rb != null) return rb;
            }
            return null;
        }

        static bool Overlap(Collider2D a, Collider2D b)
        {
            a.WorldBounds(out Vector2 amin, out Vector2 amax);
            b.WorldBounds(out Vector2 bmin, out Vector2 bmax);
            return amin.x <= bmax.x && bmin.x <= amax.x && amin.y <= bmax.y && bmin.y <= amax.y;
        }

        static bool Alive(Collider2D c) => !c.m_Destroyed && c.enabled && c.gameObject.Live;

        /// <summary>Exit for pairs that parted (or whose collider went away), Enter for new pairs, Stay for the others.</summary>
        internal static void Step()
        {
            // Every overlapping pair of enabled 2D colliders triggers here, with no isTrigger flag
            // and no Rigidbody2D needed; in Unity a trigger message needs a trigger collider in
            // the pair and a Rigidbody2D on at least one side.
            List<Collider2D> live = Live<Collider2D>();
            var bodies = new Rigidbody2D[live.Count];
            for (int i = 0; i < live.Count; i++) bodies[i] = Body(live[i]);
            var now = new List<(Collider2D a, Collider2D b)>();
            var nowKeys = new HashSet<(int, int)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider2D a = live[i], b = live[j];
                    if (ReferenceEquals(a.gameObject, b.gameObject)) continue;
                    if ((object)bodies[i] != null && ReferenceEquals(bodies[i], bodies[j])) continue;
                    if (!Overlap(a, b)) continue;
                    now.Add((a, b));
                    nowKeys.Add((a.m_Serial, b.m_Serial));
                }
            var before = new HashSet<(int, int)>();
            foreach (var (a, b) in s_Contacts)
            {
                before.Add((a.m_Serial, b.m_Serial));
                if (!nowKeys.Contains((a.m_Serial, b.m_Serial))) Send(a, b, "OnTriggerExit2D");
            }
            foreach (var (a, b) in now)
                if (!before.Contains((a.m_Serial, b.m_Serial))) Send(a, b, "OnTriggerEnter2D");
            foreach (var (a, b) in now)
                if (before.Contains((a.m_Serial, b.m_Serial))) Send(a, b, "OnTriggerStay2D");
            s_Contacts = now;
        }

        static void Send(Collider2D a, Collider2D b, string message)
        {
            if (Alive(a)) Engine.SendToObject(a.gameObject, message, b);
            if (Alive(b)) Engine.SendToObject(b.gameObject, message, a);
        }
    }
}
