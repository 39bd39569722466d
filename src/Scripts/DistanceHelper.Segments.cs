using UnityEngine;

/// <summary> 
/// Metodos para determinar intersecciones de segmentos y distancias de un punto a un segmento
/// </summary> 
public static partial class DistanceHelper
{
    // Find where the lines p1 --> p2 and p3 --> p4 meet,
    // whether the segments themselves cross, and the points
    // on each segment closest to where the lines meet.
    public static void FindIntersection (Vector2 p1, Vector2 p2, Vector2 p3, Vector2 p4,
        out bool lines_intersect, out bool segments_intersect,
        out Vector2 intersection, out Vector2 close_p1, out Vector2 close_p2)
    {
        Vector2 d12 = p2 - p1;
        Vector2 d34 = p4 - p3;
        Vector2 d13 = p3 - p1;

        float denominator = d12.x * d34.y - d12.y * d34.x;
        if (denominator == 0)
        {
            // The lines are parallel: they do not meet.
            lines_intersect = false;
            segments_intersect = false;
            intersection = close_p1 = close_p2 = new Vector2 (float.NaN, float.NaN);
            return;
        }
        lines_intersect = true;

        // Where the lines meet, along each segment (0 at its start, 1 at its end).
        float t1 = (d13.x * d34.y - d13.y * d34.x) / denominator;
        float t2 = (d13.x * d12.y - d13.y * d12.x) / denominator;
        intersection = p1 + d12 * t1;
        segments_intersect = t1 >= 0 && t1 <= 1 && t2 >= 0 && t2 <= 1;

        close_p1 = p1 + d12 * Mathf.Clamp01 (t1);
        close_p2 = p3 + d34 * Mathf.Clamp01 (t2);
    }

    // Calculate the shortest distance between
    // point pt and the segment p1 --> p2.
    public static float FindShortestDistanceToSegment (Vector2 pt, Vector2 p1, Vector2 p2, out Vector2 closest)
    {
        Vector2 d = p2 - p1;
        float lengthSquared = Vector2.Dot (d, d);
        if (lengthSquared == 0)
        {
            // The segment is a point.
            closest = p1;
        }
        else
        {
            closest = p1 + d * Mathf.Clamp01 (Vector2.Dot (pt - p1, d) / lengthSquared);
        }
        return Vector2.Distance (pt, closest);
    }
}
