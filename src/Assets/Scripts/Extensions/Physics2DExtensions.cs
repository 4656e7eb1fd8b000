/*
 * Emulates 3D ForceMode on Rigidbody2D by scaling a plain force so one physics step delivers the
 * requested change. It also steers a body toward a point by setting its velocity.
 */
using UnityEngine;

static public class Physics2DExtensions
{
    public static void AddForce(this Rigidbody2D rigidbody2D, Vector2 force, ForceMode mode = ForceMode.Force)
    {
        switch (mode)
        {
            // With a single Vector2 argument this resolves to Rigidbody2D's own AddForce, not back
            // to this extension.
            case ForceMode.Force: rigidbody2D.AddForce(force);
                break;
            // Spread over one fixed step: with fixedDeltaTime 0.02, an impulse of (1, 0) becomes a
            // force of (50, 0).
            case ForceMode.Impulse: rigidbody2D.AddForce(force / Time.fixedDeltaTime);
                break;
            case ForceMode.Acceleration: rigidbody2D.AddForce(force * rigidbody2D.mass);
                break;
            case ForceMode.VelocityChange: rigidbody2D.AddForce(force * rigidbody2D.mass / Time.fixedDeltaTime);
                break;
        }
    }

    public static void AddForce(this Rigidbody2D rigidbody2D, float x, float y, ForceMode mode = ForceMode.Force)
    {
        rigidbody2D.AddForce(new Vector2(x, y), mode);
    }

    public static void MoveToPosition(this Rigidbody2D rigidbody2D, Vector3 position, float maxSpeed)
	{
		var velocity = (Vector2)(position - rigidbody2D.gameObject.transform.position);
		
		// Beyond one unit, speed is capped at maxSpeed. Closer in, it scales with distance, so 0.5
		// units away at maxSpeed 20 gives 10.
		if (velocity.sqrMagnitude > 1)
		{
			velocity = velocity.normalized;
        }

        velocity *= maxSpeed;
        Debug.DrawRay(rigidbody2D.gameObject.transform.position, velocity);
		rigidbody2D.velocity = velocity;
	}
}
