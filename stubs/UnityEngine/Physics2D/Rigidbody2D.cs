// Stand-in for the game engine: Rigidbody2D, a plain 2D body that Physics2D's step moves.
namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic }

    public sealed class Rigidbody2D : Component
    {
        internal Vector2 _velocity;
        internal float _gravityScale = 1f;
        internal RigidbodyType2D _bodyType = RigidbodyType2D.Dynamic;
        internal bool _simulated = true;
        internal Vector2 _force;
        internal bool _hasMovePosition, _hasMoveRotation;
        internal Vector2 _movePosition;
        internal float _moveRotation;

        public Rigidbody2D() { Physics2D.Register(this); }

        // Position and rotation are the transform's (x, y and the angle about z, in degrees).
        public Vector2 position
        {
            get { return transform.position; }
            set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
        }

        public float rotation
        {
            get { return transform.eulerAngles.z; }
            set { transform.rotation = Quaternion.Euler(0f, 0f, value); }
        }

        public Vector2 velocity { get { return _velocity; } set { _velocity = value; } }
        public float gravityScale { get { return _gravityScale; } set { _gravityScale = value; } }
        public RigidbodyType2D bodyType { get { return _bodyType; } set { _bodyType = value; } }

        // A force acts over the next step. Only dynamic bodies are pushed.
        public void AddForce(Vector2 force) { if (_bodyType == RigidbodyType2D.Dynamic) _force += force; }

        // Applied at the next physics step.
        public void MovePosition(Vector2 position) { _movePosition = position; _hasMovePosition = true; }
        public void MoveRotation(float angle) { _moveRotation = angle; _hasMoveRotation = true; }

        internal bool IsLive { get { return !_destroyed && _simulated && _gameObject != null && _gameObject.activeInHierarchy; } }
    }
}
