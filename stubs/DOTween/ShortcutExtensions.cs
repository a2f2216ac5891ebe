// Stand-in for DOTween's shortcut extensions that src calls on a transform: DOPath (moves transform.position through
// the waypoints at an even speed along the path) and DOKill (stops that target's tweens without completing them).
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        // The path starts at the position the transform has when the tween starts. PathMode only matters for
        // orientation, which src never asks for, and gizmoColor only for the editor's drawing.
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear,
            PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            Vector3[] waypoints = (Vector3[])path.Clone();
            Path p = null;
            return DOTween.Add(new Tweener(target, duration,
                () => p = new Path(target.position, waypoints, pathType == PathType.CatmullRom, resolution),
                f => { target.position = p.At(f, out int reached); return reached; }));
        }

        public static int DOKill(this Component target) { return DOTween.Kill(target); }

        // The start and the waypoints, measured in samples so that a fraction of the tween is that fraction of the length.
        class Path
        {
            readonly Vector3[] points;
            readonly bool curved;
            readonly int[] segment;
            readonly float[] param, length;

            public Path(Vector3 start, Vector3[] waypoints, bool curved, int resolution)
            {
                points = new Vector3[waypoints.Length + 1];
                points[0] = start;
                Array.Copy(waypoints, 0, points, 1, waypoints.Length);
                this.curved = curved;
                int steps = curved ? Math.Max(1, resolution) : 1, count = (points.Length - 1) * steps + 1;
                segment = new int[count]; param = new float[count]; length = new float[count];
                Vector3 last = start;
                for (int i = 1; i < count; i++)
                {
                    segment[i] = (i - 1) / steps;
                    param[i] = (float)((i - 1) % steps + 1) / steps;
                    Vector3 v = Point(segment[i], param[i]);
                    length[i] = length[i - 1] + Distance(last, v);
                    last = v;
                }
            }

            public Vector3 At(float fraction, out int reached)
            {
                int n = length.Length - 1;
                float wanted = fraction * length[n];
                if (n == 0 || fraction >= 1f || length[n] <= 0f) { reached = points.Length - 1; return points[reached]; }
                int i = 1;
                while (i < n && length[i] < wanted) i++;
                float t0 = segment[i - 1] == segment[i] ? param[i - 1] : 0f, span = length[i] - length[i - 1];
                float t = span > 0f ? t0 + (param[i] - t0) * (wanted - length[i - 1]) / span : param[i];
                reached = t >= 1f ? segment[i] + 1 : segment[i];
                return Point(segment[i], t);
            }

            // Segment s runs from points[s] to points[s + 1]; a Catmull-Rom curve repeats the end points as its outer controls.
            Vector3 Point(int s, float t)
            {
                Vector3 a = points[Math.Max(s - 1, 0)], b = points[s], c = points[s + 1], d = points[Math.Min(s + 2, points.Length - 1)];
                if (!curved) return new Vector3(b.x + (c.x - b.x) * t, b.y + (c.y - b.y) * t, b.z + (c.z - b.z) * t);
                return new Vector3(CatmullRom(a.x, b.x, c.x, d.x, t), CatmullRom(a.y, b.y, c.y, d.y, t), CatmullRom(a.z, b.z, c.z, d.z, t));
            }

            static float CatmullRom(float a, float b, float c, float d, float t)
            {
                return 0.5f * (2f * b + (c - a) * t + (2f * a - 5f * b + 4f * c - d) * t * t + (3f * b - a - 3f * c + d) * t * t * t);
            }

            static float Distance(Vector3 u, Vector3 v)
            {
                float x = u.x - v.x, y = u.y - v.y, z = u.z - v.z;
                return MathF.Sqrt(x * x + y * y + z * z);
            }
        }
    }
}
