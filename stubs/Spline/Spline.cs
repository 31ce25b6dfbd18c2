// Stand-in for the Spline path helper: a path made from a Transform[] and a smooth (Catmull-Rom)
// curve through its points, along which MoveOnPath moves at a steady speed.
using System.Linq;
using UnityEngine;

public enum EasingType { Linear }

public class Spline
{
    public class Path
    {
        internal Vector3[] points;
        public static explicit operator Path(Transform[] nodes) => new Path { points = nodes.Select(n => n.position).ToArray() };
    }

    // Advances t (0 at the first point, 1 at the last) by speed units a second of curve, measured
    // over that many samples, and returns the point there; with loop it starts over past the end.
    // Linear easing keeps the speed even; the last flag is taken and not used here.
    public static Vector3 MoveOnPath(Path path, Vector3 position, ref float t, float speed, int samples, EasingType easing, bool loop, bool unused)
    {
        float length = 0;
        for (int i = 1; i <= samples; i++)
            length += Vector3.Distance(At(path, (i - 1f) / samples), At(path, (float)i / samples));
        t += speed * Time.deltaTime / length;
        if (t > 1) t = loop ? t % 1 : 1;
        return At(path, t);
    }

    static Vector3 At(Path path, float t)
    {
        Vector3[] p = path.points;
        int last = p.Length - 1;
        float s = t * last;
        int i = System.Math.Min((int)s, last - 1);
        float u = s - i, u2 = u * u, u3 = u2 * u;
        Vector3 p0 = p[System.Math.Max(i - 1, 0)], p1 = p[i], p2 = p[i + 1], p3 = p[System.Math.Min(i + 2, last)];
        return 0.5f * (2 * p1 + (p2 - p0) * u + (2 * p0 - 5 * p1 + 4 * p2 - p3) * u2 + (3 * p1 - p0 - 3 * p2 + p3) * u3);
    }
}
