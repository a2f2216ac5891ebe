// Stand-in for the Unity engine's trigger physics: each frame, two active colliders whose world boxes start or stop
// overlapping get OnTriggerEnter/OnTriggerExit on their objects' scripts.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        internal virtual Vector3 Min { get { return transform.position; } }
        internal virtual Vector3 Max { get { return transform.position; } }
        public Bounds bounds { get { return new Bounds((Min + Max) * 0.5f, Max - Min); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        Vector3 Corner(float sign)
        {
            Vector3 a = transform.TransformPoint(center - size * 0.5f), b = transform.TransformPoint(center + size * 0.5f);
            return sign < 0 ? new Vector3(Mathf.Min(a.x, b.x), Mathf.Min(a.y, b.y), Mathf.Min(a.z, b.z))
                            : new Vector3(Mathf.Max(a.x, b.x), Mathf.Max(a.y, b.y), Mathf.Max(a.z, b.z));
        }
        internal override Vector3 Min { get { return Corner(-1); } }
        internal override Vector3 Max { get { return Corner(1); } }
    }

    public struct Ray
    {
        public Ray(Vector3 origin, Vector3 direction) { }
    }
    public struct RaycastHit { public Vector3 point; }

    public static class Physics
    {
        static readonly HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();

        internal static void Reset() { touching.Clear(); }

        static List<Collider> Active()
        {
            var list = new List<Collider>();
            foreach (GameObject go in Engine.AllObjects())
                if (go.activeInHierarchy) foreach (Component c in go.components) if (c is Collider col && col.enabled && !col.destroyed) list.Add(col);
            return list;
        }

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 amin = a.Min, amax = a.Max, bmin = b.Min, bmax = b.Max;
            return amin.x <= bmax.x && bmin.x <= amax.x && amin.y <= bmax.y && bmin.y <= amax.y && amin.z <= bmax.z && bmin.z <= amax.z;
        }

        internal static void Tick()
        {
            List<Collider> all = Active();
            var now = new HashSet<KeyValuePair<Collider, Collider>>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                    if (all[i].gameObject != all[j].gameObject && Overlap(all[i], all[j])) now.Add(new KeyValuePair<Collider, Collider>(all[i], all[j]));
            foreach (var pair in now)
                if (!touching.Contains(pair)) { Send(pair.Key, "OnTriggerEnter", pair.Value); Send(pair.Value, "OnTriggerEnter", pair.Key); }
            foreach (var pair in touching)
                if (!now.Contains(pair)) { Send(pair.Key, "OnTriggerExit", pair.Value); Send(pair.Value, "OnTriggerExit", pair.Key); }
            touching.Clear();
            touching.UnionWith(now);
        }

        static void Send(Collider to, string message, Collider other)
        {
            if (!to || !other) return;
            foreach (Component c in to.gameObject.components.ToArray())
                if (c is MonoBehaviour b && b.isActiveAndEnabled) Messages.Call(b, message, other);
        }

        public static Collider[] OverlapSphere(Vector3 center, float radius)
        {
            var list = new List<Collider>();
            foreach (Collider c in Active())
            {
                Vector3 min = c.Min, max = c.Max;
                var p = new Vector3(Mathf.Clamp(center.x, min.x, max.x), Mathf.Clamp(center.y, min.y, max.y), Mathf.Clamp(center.z, min.z, max.z));
                if ((p - center).magnitude <= radius) list.Add(c);
            }
            return list.ToArray();
        }

        public static bool Raycast(Ray ray, out RaycastHit hit) { hit = default(RaycastHit); return false; }
    }
}
