using UnityEngine;

/// <summary> 
/// Metodos para determinar distancias entre puntos y segmentos
/// </summary> 
public static partial class DistanceHelper
{
    // Calculate the shortest distance between
    // the segments p1 --> p2 and p3 --> p4.
    public static float FindShortestDistanceBetweenSegments (Vector2 p1, Vector2 p2, Vector2 p3, Vector2 p4, out Vector2 close1, out Vector2 close2)
    {
        bool lines_intersect, segments_intersect;
        Vector2 intersection;
        // See if the segments intersect.
        FindIntersection (p1, p2, p3, p4,
            out lines_intersect, out segments_intersect,
            out intersection, out close1, out close2);
        // When the segments cross, the distance is 0 and both close points are the crossing point.
        if (segments_intersect)
        {
            // The segments intersect.
            close1 = intersection;
            close2 = intersection;
            return 0;
        }

        // They do not intersect.
        // Find the other close points.
        Vector2 cp;
        // When the segments do not cross, the closest pair always includes an endpoint, so four
        // endpoint-to-segment checks are enough. Because the test is strict, an earlier check wins
        // a tie.
        float dist = float.MaxValue;

        // Check p1.
        {
            float test = FindShortestDistanceToSegment (p1, p3, p4, out cp);
            if (test < dist)
            {
                dist = test;
                close1 = p1;
                close2 = cp;
            }
        }

        // Check p2.
        {
            float test = FindShortestDistanceToSegment (p2, p3, p4, out cp);
            if (test < dist)
            {
                dist = test;
                close1 = p2;
                close2 = cp;
            }
        }

        // Check p3.
        {
            float test = FindShortestDistanceToSegment (p3, p1, p2, out cp);
            if (test < dist)
            {
                dist = test;
                close1 = cp;
                close2 = p3;
            }
        }

        // Check p4.
        {
            float test = FindShortestDistanceToSegment (p4, p1, p2, out cp);
            if (test < dist)
            {
                dist = test;
                close1 = cp;
                close2 = p4;
            }
        }

        return dist;
    }

    // Calculate the longest distance between
    // point pt and the end points of the segment p1 --> p2.
    public static float FindLongestDistanceToSegment (Vector2 pt, Vector2 p1, Vector2 p2, out Vector2 longest)
    {
        float di1 = Vector2.Distance (pt, p1);
        float di2 = Vector2.Distance (pt, p2);

        // The farthest point of a segment from pt is always one of its ends. On a tie p1 is
        // returned.
        if (di1 >= di2)
        {
            longest = p1;
            return di1;
        }
        else
        {
            longest = p2;
            return di2;
        }
    }

    public static float FindLongestDistanceBetweenSegments (Vector2 p1, Vector2 p2, Vector2 p3, Vector2 p4, out Vector2 long1, out Vector2 long2)
    {
        // Zero is only there so the outs are assigned. The first test always beats float.MinValue.
        long1 = long2 = Vector2.zero;
        Vector2 cp;
        float dist = float.MinValue;

        // Check p1.
        {
            // The longest span between two segments is between two endpoints. Checking p1 and p2
            // each against both ends of p3-p4 covers all four pairs.
            float test = FindLongestDistanceToSegment (p1, p3, p4, out cp);
            if (test > dist)
            {
                dist = test;
                long1 = p1;
                long2 = cp;
            }
        }

        // Check p2.
        {
            float test = FindLongestDistanceToSegment (p2, p3, p4, out cp);
            if (test > dist)
            {
                dist = test;
                long1 = p2;
                long2 = cp;
            }
        }

        return dist;		
    }
}
