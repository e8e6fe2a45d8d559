// Stand-in for the game engine: what the 2D physics hands to scripts (Collision2D, ContactPoint2D,
// RaycastHit2D) and the spring joint, which only holds its values.
namespace UnityEngine
{
    // Seen from the receiving object: collider is the other object's.
    public class Collision2D
    {
        internal Collision2D(Collider2D collider, ContactPoint2D[] contacts)
        {
            this.collider = collider;
            this.contacts = contacts;
        }

        public Collider2D collider { get; private set; }
        public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
        // Empty on exit.
        public ContactPoint2D[] contacts { get; private set; }
    }

    public struct ContactPoint2D
    {
        // The point lies on the surface that was hit; the normal points towards the receiver.
        public Vector2 point { get; set; }
        public Vector2 normal { get; set; }
        public Collider2D collider { get; set; }
    }

    public struct RaycastHit2D
    {
        // point: on the surface hit.
        public Vector2 point { get; set; }
        public Vector2 normal { get; set; }
        public float distance { get; set; }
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
