/*
 * Small helpers for vectors in the x/y plane.
 */
using UnityEngine;

public static class Vector2Extensions
{
    public static Vector2 ClockwisePerpendicular(this Vector2 v)
    {
        return new Vector2(v.y, v.x * -1f);
    }

    public static Vector2 RotatedBy(this Vector2 v, float angle)
    {
        // Angle is in degrees, and positive turns counterclockwise, so 90 maps (1, 0) to (0, 1).
        return Quaternion.Euler(0f, 0f, angle) * v;
    }

    public static bool WithinAngle(this Vector2 v, Vector2 origin, Vector2 direction, float angle)
    {
        return Vector2.Angle(v - origin, direction) < angle * 0.5f;
    }
}
