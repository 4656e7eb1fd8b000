// A plain stand-in for the Unity engine: 2D bodies and box triggers, moved by FrameLoop's physics step.
using System;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force,
        Acceleration,
        Impulse,
        VelocityChange
    }

    public class Rigidbody2D : Component
    {
        internal Vector2 force;
        public float mass = 1f;
        public Vector2 velocity;
        public bool isKinematic;

        public void AddForce(Vector2 force)
        {
            this.force += force;
        }
    }

    /// <summary>
    /// Concrete here and an unrotated box; in Unity Collider2D is an abstract base.
    /// </summary>
    public class Collider2D : Component
    {
        public bool isTrigger;
        public Vector2 size = new Vector2(1f, 1f);

        public Rigidbody2D attachedRigidbody
        {
            get { return rigidbody2D; }
        }

        internal bool Overlaps(Collider2D other)
        {
            Vector3 distance = other.transform.position - transform.position;
            return Math.Abs(distance.x) * 2f < size.x * transform.localScale.x + other.size.x * other.transform.localScale.x
                && Math.Abs(distance.y) * 2f < size.y * transform.localScale.y + other.size.y * other.transform.localScale.y;
        }
    }
}
