/*
 * Drops z to give the x/y vector the 2D helpers work with.
 */
using UnityEngine;

public static class Vector3Extensions
{
    public static Vector2 ToVector2(this Vector3 v)
    {
        return new Vector2(v.x, v.y);
    }
}
