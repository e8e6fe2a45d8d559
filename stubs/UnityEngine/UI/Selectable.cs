// Stand-in for the game engine: Selectable (interactable, colours, the animation transition's triggers,
// navigation between selectables) and ColorBlock.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public struct ColorBlock
    {
        public Color normalColor { get; set; }
        public Color highlightedColor { get; set; }
        public Color disabledColor { get; set; }

        public static ColorBlock defaultColorBlock
        {
            get
            {
                return new ColorBlock
                {
                    normalColor = Color.white,
                    highlightedColor = new Color(0.96f, 0.96f, 0.96f, 1f),
                    disabledColor = new Color(0.78f, 0.78f, 0.78f, 0.5f)
                };
            }
        }
    }

    public class Selectable : UIBehaviour, IMoveHandler, ISelectHandler, IDeselectHandler
    {
        private static readonly List<Selectable> _enabledSelectables = new List<Selectable>();

        [SerializeField] private bool _interactable = true;
        [SerializeField] private ColorBlock _colors = ColorBlock.defaultColorBlock;
        [SerializeField] private Transition _transition = Transition.ColorTint;

        public enum Transition { None, ColorTint, SpriteSwap, Animation }

        static Selectable() { Engine.ResetEvent += () => _enabledSelectables.Clear(); }

        public bool interactable { get { return _interactable; } set { _interactable = value; } }
        /// <summary>
        /// Colors are only stored in this stub. Unity tints the target graphic with them under
        /// ColorTint.
        /// </summary>
        public ColorBlock colors { get { return _colors; } set { _colors = value; } }
        public Transition transition { get { return _transition; } set { _transition = value; } }

        protected override void OnEnable()
        {
            base.OnEnable();
            if (!_enabledSelectables.Contains(this)) _enabledSelectables.Add(this);
        }

        protected override void OnDisable()
        {
            _enabledSelectables.Remove(this);
            base.OnDisable();
        }

        /// <summary>Interactable, and no enabled CanvasGroup on this object or above it turns interaction off.</summary>
        public virtual bool IsInteractable()
        {
            if (!_interactable) return false;
            // The walk goes all the way up. In Unity, a CanvasGroup with ignoreParentGroups stops
            // it.
            for (Transform t = transform; t != null; t = t.parent)
                foreach (CanvasGroup group in t.gameObject.GetComponents<CanvasGroup>())
                    if (group.enabled && !group.interactable) return false;
            return true;
        }

        // Under the animation transition, selecting sets the animator's Highlighted trigger and leaving it Normal.
        public virtual void OnSelect(BaseEventData eventData) { SetAnimationTrigger("Highlighted"); }
        public virtual void OnDeselect(BaseEventData eventData) { SetAnimationTrigger("Normal"); }

        private void SetAnimationTrigger(string trigger)
        {
            Animator animator = GetComponent<Animator>();
            if (_transition == Transition.Animation && animator != null) animator.SetTrigger(trigger);
        }

        public virtual void OnMove(AxisEventData eventData)
        {
            Selectable next = null;
            switch (eventData.moveDir)
            {
                case MoveDirection.Left: next = FindSelectableOnLeft(); break;
                case MoveDirection.Right: next = FindSelectableOnRight(); break;
                case MoveDirection.Up: next = FindSelectableOnUp(); break;
                case MoveDirection.Down: next = FindSelectableOnDown(); break;
            }
            if (next != null && next.IsActive()) eventData.selectedObject = next.gameObject;
        }

        public virtual Selectable FindSelectableOnLeft() { return FindSelectable(Vector3.left); }
        public virtual Selectable FindSelectableOnRight() { return FindSelectable(Vector3.right); }
        public virtual Selectable FindSelectableOnUp() { return FindSelectable(Vector3.up); }
        public virtual Selectable FindSelectableOnDown() { return FindSelectable(Vector3.down); }

        /// <summary>The active, interactable selectable nearest to this one in that world direction (closer and straighter ahead wins), or null.</summary>
        public Selectable FindSelectable(Vector3 direction)
        {
            direction = direction.normalized;
            Vector3 origin = transform.position;
            Selectable best = null;
            float bestScore = float.NegativeInfinity;
            foreach (Selectable s in _enabledSelectables.ToArray())
            {
                if (s == this || s == null || !s.IsActive() || !s.IsInteractable()) continue;
                // Distance is measured from the transform's position. Unity measures from the edge
                // of this selectable's rect and also skips selectables whose navigation mode is
                // None.
                Vector3 delta = s.transform.position - origin;
                float ahead = Vector3.Dot(direction, delta);
                if (ahead <= 0f) continue;
                float score = ahead / delta.sqrMagnitude;
                if (score > bestScore)
                {
                    bestScore = score;
                    best = s;
                }
            }
            return best;
        }
    }
}
