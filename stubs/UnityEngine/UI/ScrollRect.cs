// Stand-in for the game engine: ScrollRect, a content rect moved inside a viewport by drags (clamped, no inertia) or by its normalized position.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        [SerializeField] private RectTransform _content;
        [SerializeField] private bool _horizontal = true;
        [SerializeField] private bool _vertical = true;
        private Vector2 _velocity;
        private bool _dragging;

        public RectTransform content { get { return _content; } set { _content = value; } }
        public bool horizontal { get { return _horizontal; } set { _horizontal = value; } }
        public bool vertical { get { return _vertical; } set { _vertical = value; } }
        public Vector2 velocity { get { return _velocity; } set { _velocity = value; } }

        private RectTransform ViewRect { get { return transform as RectTransform; } }

        // The view's rect and the content's rect, both in the view's local space.
        private bool Bounds(out Rect view, out Rect content)
        {
            view = content = new Rect();
            RectTransform viewRect = ViewRect;
            if (_content == null || viewRect == null) return false;
            view = viewRect.rect;
            Rect c = _content.rect;
            Vector2 a = viewRect.InverseTransformPoint(_content.TransformPoint(c.min));
            Vector2 b = viewRect.InverseTransformPoint(_content.TransformPoint(c.max));
            content = new Rect(Vector2.Min(a, b), Vector2.Max(a, b) - Vector2.Min(a, b));
            return true;
        }

        // 0 when the content's low edge (left, bottom) lines up with the view's, 1 when its high edge does.
        private float GetNormalized(int axis)
        {
            if (!Bounds(out Rect view, out Rect content)) return 0f;
            float hidden = content.size[axis] - view.size[axis];
            // When the content fits the view, this stub gives 0. Unity gives 1 there if the
            // content's low edge lies below the view's.
            return hidden <= 0f ? 0f : (view.min[axis] - content.min[axis]) / hidden;
        }

        private void SetNormalized(int axis, float value)
        {
            if (!Bounds(out Rect view, out Rect content)) return;
            float hidden = content.size[axis] - view.size[axis];
            var offset = new Vector2();
            offset[axis] = view.min[axis] - value * hidden - content.min[axis];
            MoveContent(offset);
        }

        // Moves the content by an offset given in the view's local space.
        private void MoveContent(Vector2 offset)
        {
            if (offset.sqrMagnitude < 1e-10f) return;
            RectTransform viewRect = ViewRect;
            _content.position += viewRect.TransformPoint(offset) - viewRect.TransformPoint(Vector3.zero);
        }

        public float verticalNormalizedPosition { get { return GetNormalized(1); } set { SetNormalized(1, value); } }

        public Vector2 normalizedPosition
        {
            get { return new Vector2(GetNormalized(0), GetNormalized(1)); }
            set
            {
                SetNormalized(0, value.x);
                SetNormalized(1, value.y);
            }
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || !IsActive()) return;
            _dragging = true;
            _velocity = Vector2.zero;
        }

        /// <summary>Moves the content by the pointer's delta (screen pixels), kept within the view's bounds.</summary>
        public virtual void OnDrag(PointerEventData eventData)
        {
            if (!_dragging || eventData.button != PointerEventData.InputButton.Left || !IsActive()) return;
            if (!Bounds(out Rect view, out Rect content)) return;
            Vector3 scale = ViewRect.lossyScale;
            var delta = new Vector2(scale.x == 0f ? 0f : eventData.delta.x / scale.x, scale.y == 0f ? 0f : eventData.delta.y / scale.y);
            var shift = new Vector2();
            for (int axis = 0; axis < 2; axis++)
            {
                bool allowed = axis == 0 ? _horizontal : _vertical;
                float hidden = content.size[axis] - view.size[axis];
                if (!allowed || hidden <= 0f) continue;
                // The content is clamped to the view here. In Unity this matches only the Clamped
                // movement type, and the default Elastic type lets a drag overshoot.
                float min = Mathf.Clamp(content.min[axis] + delta[axis], view.min[axis] - hidden, view.min[axis]);
                shift[axis] = min - content.min[axis];
            }
            MoveContent(shift);
            float dt = Time.unscaledDeltaTime > 0f ? Time.unscaledDeltaTime : Engine.kFrameDuration;
            _velocity = shift / dt;
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            _dragging = false;
            // Velocity is reset to zero, unlike Unity, whose OnEndDrag keeps the velocity so that
            // inertia carries the content on.
            _velocity = Vector2.zero;
        }
    }
}
