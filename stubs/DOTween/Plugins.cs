// DOTween replacement, namespaces DG.Tweening.Plugins and .Options: the path walker and the per-type tween options.
using UnityEngine;

namespace DG.Tweening.Plugins
{
    public static class PathPlugin
    {
        /// <summary>The point at fraction t of the length of the polyline start → waypoints[0] → ... (walked at even speed).</summary>
        public static Vector3 Evaluate(Vector3 start, Vector3[] waypoints, float t)
        {
            if (waypoints == null || waypoints.Length == 0) return start;
            float total = 0;
            Vector3 prev = start;
            foreach (var w in waypoints) { total += Distance(prev, w); prev = w; }
            if (total <= 0 || t >= 1) return waypoints[waypoints.Length - 1];
            float left = System.Math.Max(0, t) * total;
            prev = start;
            foreach (var w in waypoints)
            {
                float len = Distance(prev, w);
                if (left <= len && len > 0)
                {
                    float k = left / len;
                    return new Vector3(prev.x + (w.x - prev.x) * k, prev.y + (w.y - prev.y) * k, prev.z + (w.z - prev.z) * k);
                }
                left -= len;
                prev = w;
            }
            return prev;
        }

        static float Distance(Vector3 a, Vector3 b)
        {
            float x = b.x - a.x, y = b.y - a.y, z = b.z - a.z;
            return System.MathF.Sqrt(x * x + y * y + z * z);
        }
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct NoOptions { }
    public struct FloatOptions { public bool snapping; }
    public struct VectorOptions { public bool snapping; }
}
