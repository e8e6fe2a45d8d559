// Stand-in for the game engine: the data that UI events carry (base, pointer, axis) and the move directions.
namespace UnityEngine.EventSystems
{
    public enum MoveDirection { Left, Up, Right, Down, None }

    public class BaseEventData
    {
        private readonly EventSystem _eventSystem;

        /// <summary>Event data for this EventSystem; null is allowed (the current one is used for selection).</summary>
        public BaseEventData(EventSystem eventSystem) { _eventSystem = eventSystem; }

        public bool used { get; private set; }

        private EventSystem System { get { return _eventSystem != null ? _eventSystem : EventSystem.current; } }

        public GameObject selectedObject
        {
            get { return System != null ? System.currentSelectedGameObject : null; }
            set { if (System != null) System.SetSelectedGameObject(value, this); }
        }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left }

        /// <summary>Pointer data for this EventSystem (null allowed); the host fills position, delta, pointerId, ... as a touch would.</summary>
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public Vector2 pressPosition { get; set; }
        public InputButton button { get; set; }
        public bool dragging { get; set; }
        public GameObject pointerPress { get; set; }
    }

    public class AxisEventData : BaseEventData
    {
        public AxisEventData(EventSystem eventSystem) : base(eventSystem) { }

        public Vector2 moveVector { get; set; }
        public MoveDirection moveDir { get; set; } = MoveDirection.None;
    }
}
