/*
 * Plane geometry helpers over Unity vectors. Angle measures clockwise turns, and the three reorder
 * overloads use it to sort points in sweep order around an origin.
 */
using UnityEngine;
using System.Collections.Generic;

public static class Maths
{
    public const float HALFPI = Mathf.PI * 0.5f;
    public const float TWOPI = Mathf.PI * 2f;

    /// <summary>
    /// Angle is in radians, counterclockwise from +x; the result's z is 0.
    /// </summary>
    public static Vector3 GetCoordinateOnCircle(Vector2 origin, float radius, float angle)
    {
        return new Vector3(origin.x + radius * Mathf.Cos(angle), origin.y + radius * Mathf.Sin(angle));
    }

    public static Quaternion GetOrientationInDirectionOfMovement(Vector2 velocity)
    {
        // Gives a z rotation that turns +x along the velocity; a zero velocity gives angle 0, the
        // identity rotation.
        float angle = Mathf.Atan2(velocity.y, velocity.x) * Mathf.Rad2Deg;
        return Quaternion.Euler(0f, 0f, angle);
    }

    public static Vector2 GetClockwisePerpendicular(Vector2 v)
    {
        // (x, y) becomes (y, -x): (1, 0) turns to (0, -1).
        return new Vector2(v.y, v.x * -1f);
    }

    public static Vector2 GetCentroid(Vector2[] vectors)
    {
        var centroid = Vector2.zero;

        foreach (var v in vectors)
        {
            centroid += v;
        }

        // An empty array divides zero by zero and gives NaN components.
        return centroid / vectors.Length;
    }

    public static Vector2 GetClosestPosition(Vector2 originPos, Vector2[] positions)
    {
        // Squared distances keep the same order as distances without a square root. An empty array
        // returns this (MaxValue, MaxValue) start value, and ties keep the earliest point.
        float shortestSquareDistance = float.MaxValue;
        Vector2 closestPos = new Vector2(float.MaxValue, float.MaxValue);

        foreach (var pos in positions)
        {
            var delta = pos - originPos;
            float squareDistance = delta.sqrMagnitude;
            if (squareDistance < shortestSquareDistance)
            {
                shortestSquareDistance = squareDistance;
                closestPos = pos;
            }
        }

        return closestPos;
    }

    public static float Angle(Vector2 from, Vector2 to)
    {
        // Vector2.Angle is unsigned (0 to 180). A positive cross z means to lies counterclockwise,
        // so it becomes 360 minus, giving a clockwise angle in [0, 360): from (1, 0), (0, -1)
        // gives 90 and (0, 1) gives 270.
        return Vector3.Cross(from, to).z > 0 ? 360 - Vector2.Angle(from, to) : Vector2.Angle(from, to);
    }

    public static List<Vector3> ReorderPointsAccordingToAngle(List<Vector3> originalList, Vector3 origin, Vector3 startAngle)
    {
        var indexedAngles = new List<KeyValuePair<int, float>>();

        for (int i = 0; i < originalList.Count; i++)
        {
            // The startAngle vector is the zero direction, and each point is measured from origin.
            indexedAngles.Add(new KeyValuePair<int, float>(i, Angle(startAngle, (originalList[i] - origin))));
        }

        // List.Sort is not stable, so points at equal angles may come back in any order.
        indexedAngles.Sort((x, y) => x.Value.CompareTo(y.Value));

        var reorderedList = new List<Vector3>();

        for (int i = 0; i < originalList.Count; i++)
        {
            reorderedList.Add(originalList[indexedAngles[i].Key]);
        }

        return reorderedList;
    }

    public static List<Vector2> ReorderPointsAccordingToAngle(List<Vector2> originalList, Vector2 origin, Vector2 startAngle)
    {
        var indexedAngles = new List<KeyValuePair<int, float>>();

        for (int i = 0; i < originalList.Count; i++)
        {
            indexedAngles.Add(new KeyValuePair<int, float>(i, Angle(startAngle, (originalList[i] - origin))));
        }

        indexedAngles.Sort((x, y) => x.Value.CompareTo(y.Value));

        var reorderedList = new List<Vector2>();

        for (int i = 0; i < originalList.Count; i++)
        {
            reorderedList.Add(originalList[indexedAngles[i].Key]);
        }

        return reorderedList;
    }

    public static List<GameObject> ReorderPointsAccordingToAngle(List<GameObject> originalList, Vector3 origin, Vector3 startAngle)
    {
        var indexedAngles = new List<KeyValuePair<int, float>>();

        for (int i = 0; i < originalList.Count; i++)
        {
            // Same ordering as the vector overloads, using each object's transform position.
            indexedAngles.Add(new KeyValuePair<int, float>(i, Angle(startAngle, (originalList[i].transform.position - origin))));
        }

        indexedAngles.Sort((x, y) => x.Value.CompareTo(y.Value));

        var reorderedList = new List<GameObject>();

        for (int i = 0; i < originalList.Count; i++)
        {
            reorderedList.Add(originalList[indexedAngles[i].Key]);
        }

        return reorderedList;
    }
}
