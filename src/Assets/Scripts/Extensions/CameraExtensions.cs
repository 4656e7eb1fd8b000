/*
 * Gives the world rectangle an orthographic camera sees, as half-size extents around its x/y
 * position.
 */
using UnityEngine;

static public class CameraExtensions
{
    static public Vector2 BoundsMin(this Camera camera)
    {
        return (camera.transform.position).ToVector2() - camera.Extents();
    }

    static public Vector2 BoundsMax(this Camera camera)
    {
        return (camera.transform.position).ToVector2() + camera.Extents();
    }

    static public Vector2 Extents(this Camera camera)
    {
        if (camera.orthographic)
        {
            // Half width is half height times the aspect ratio: size 5 on a 1600x900 screen gives
            // about (8.89, 5). A perspective camera gives a zero vector.
            return new Vector2(camera.orthographicSize * Screen.width / Screen.height, camera.orthographicSize);
        } 
        else
        {
            Debug.LogError("Camera is not orthographic!", camera);
            return default(Vector2);
        }
    }
}
