// Stand-in for the game engine: BaseInputModule and StandaloneInputModule (selection, submit and cancel; pointer events come from the host).
namespace UnityEngine.EventSystems
{
    [RequireComponent(typeof(EventSystem))]
    public abstract class BaseInputModule : UIBehaviour
    {
        private EventSystem _eventSystem;

        protected EventSystem eventSystem
        {
            get
            {
                if (_eventSystem == null) _eventSystem = GetComponent<EventSystem>();
                return _eventSystem;
            }
        }

        public abstract void Process();
        public virtual bool IsModuleSupported() { return true; }
        public virtual bool ShouldActivateModule() { return isActiveAndEnabled; }
        public virtual void ActivateModule() { }
        public virtual void DeactivateModule() { }
        public virtual void UpdateModule() { }

        /// <summary>
        /// Each call allocates new event data, whereas Unity's BaseInputModule reuses one cached
        /// instance and resets it. GetAxisEventData below does the same.
        /// </summary>
        protected virtual BaseEventData GetBaseEventData() { return new BaseEventData(eventSystem); }

        protected virtual AxisEventData GetAxisEventData(float x, float y, float moveDeadZone)
        {
            return new AxisEventData(eventSystem) { moveVector = new Vector2(x, y), moveDir = DetermineMoveDirection(x, y, moveDeadZone) };
        }

        protected static MoveDirection DetermineMoveDirection(float x, float y, float deadZone)
        {
            if (new Vector2(x, y).sqrMagnitude < deadZone * deadZone) return MoveDirection.None;
            if (Mathf.Abs(x) > Mathf.Abs(y)) return x > 0f ? MoveDirection.Right : MoveDirection.Left;
            return y > 0f ? MoveDirection.Up : MoveDirection.Down;
        }
    }

    /// <summary>
    /// Unlike Unity's StandaloneInputModule, this one does not override ShouldActivateModule, so it
    /// is active whenever enabled. Its Process sends no move events from the horizontal and
    /// vertical axes, and no mouse or touch events.
    /// </summary>
    public class StandaloneInputModule : BaseInputModule
    {
        [SerializeField] private string _submitButton = "Submit";
        [SerializeField] private string _cancelButton = "Cancel";

        public override void ActivateModule()
        {
            base.ActivateModule();
            GameObject toSelect = eventSystem.currentSelectedGameObject;
            if (toSelect == null) toSelect = eventSystem.firstSelectedGameObject;
            eventSystem.SetSelectedGameObject(toSelect, GetBaseEventData());
        }

        // The selected object gets update-selected, then a submit or cancel from the input buttons.
        public override void Process()
        {
            if (eventSystem.currentSelectedGameObject == null) return;
            BaseEventData data = GetBaseEventData();
            ExecuteEvents.Execute(eventSystem.currentSelectedGameObject, data, ExecuteEvents.updateSelectedHandler);
            if (data.used || !eventSystem.sendNavigationEvents || eventSystem.currentSelectedGameObject == null) return;
            data = GetBaseEventData();
            if (Input.GetButtonDown(_submitButton)) ExecuteEvents.Execute(eventSystem.currentSelectedGameObject, data, ExecuteEvents.submitHandler);
            if (!data.used && Input.GetButtonDown(_cancelButton)) ExecuteEvents.Execute(eventSystem.currentSelectedGameObject, data, ExecuteEvents.cancelHandler);
        }
    }
}
