// Stand-in for the game engine: what the 2D physics hands to scripts (Collision2D, ContactPoint2D,
// RaycastHit2D) and the spring joint, which only holds its values.
namespace UnityEngine
{
    // Seen from the receiving object: collider is the other object's, otherCollider the receiver's own.
    public class Collision2D
    {
        internal Collision2D(Collider2D collider, Collider2D otherCollider, ContactPoint2D[] contacts, Vector2 relativeVelocity)
        {
            this.collider = collider;
            this.otherCollider = otherCollider;
            this.contacts = contacts;
            this.relativeVelocity = relativeVelocity;
        }

        public Collider2D collider { get; private set; }
        public Collider2D otherCollider { get; private set; }
        public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
        // Empty on exit.
        public ContactPoint2D[] contacts { get; private set; }
        // The other body's velocity less the receiver's, from before the contact.
        public Vector2 relativeVelocity { get; private set; }
    }

    public struct ContactPoint2D
    {
        // The point lies on the surface that was hit; the normal points towards the receiver.
        public Vector2 point { get; set; }
        public Vector2 normal { get; set; }
        public Collider2D collider { get; set; }
        public Collider2D otherCollider { get; set; }
    }

    public struct RaycastHit2D
    {
        // centroid: the cast circle's centre at the hit; point: on the surface hit.
        public Vector2 centroid { get; set; }
        public Vector2 point { get; set; }
        public Vector2 normal { get; set; }
        public float distance { get; set; }
        public float fraction { get; set; }
        public Collider2D collider { get; set; }
    }

    public class Joint2D : Behaviour { }

    public class AnchoredJoint2D : Joint2D
    {
        public Vector2 anchor { get; set; }
        public Vector2 connectedAnchor { get; set; }
    }

    public sealed class SpringJoint2D : AnchoredJoint2D
    {
        public float distance { get; set; } = 1f;
        public float dampingRatio { get; set; }
        public float frequency { get; set; } = 1f;
    }
}
