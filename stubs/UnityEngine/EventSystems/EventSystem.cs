// Stand-in for the game engine: EventSystem, which keeps the selected UI object and runs the input module each frame.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        private static readonly List<EventSystem> _enabledSystems = new List<EventSystem>();

        [SerializeField] private GameObject _firstSelected;
        [SerializeField] private bool _sendNavigationEvents = true;
        private GameObject _currentSelected;
        private BaseInputModule _currentInputModule;
        private bool _selecting;

        static EventSystem() { Engine.ResetEvent += () => _enabledSystems.Clear(); }

        /// <summary>The enabled EventSystem most recently enabled, or null.</summary>
        public static EventSystem current
        {
            get { return _enabledSystems.Count > 0 ? _enabledSystems[_enabledSystems.Count - 1] : null; }
            set
            {
                if (value == null || !_enabledSystems.Remove(value)) return;
                _enabledSystems.Add(value);
            }
        }

        /// <summary>The object focused for controller navigation, or null.</summary>
        public GameObject currentSelectedGameObject { get { return _currentSelected; } }
        public GameObject firstSelectedGameObject { get { return _firstSelected; } set { _firstSelected = value; } }
        public bool sendNavigationEvents { get { return _sendNavigationEvents; } set { _sendNavigationEvents = value; } }

        public void SetSelectedGameObject(GameObject selected) { SetSelectedGameObject(selected, new BaseEventData(this)); }

        /// <summary>Selects an object: the old one gets a deselect event and the new one a select event.</summary>
        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
        {
            if (_selecting)
            {
                Debug.LogError("Attempting to select " + selected + " while already selecting an object.");
                return;
            }
            if (selected == _currentSelected) return;
            _selecting = true;
            try
            {
                ExecuteEvents.Execute(_currentSelected, pointer, ExecuteEvents.deselectHandler);
                _currentSelected = selected;
                ExecuteEvents.Execute(_currentSelected, pointer, ExecuteEvents.selectHandler);
            }
            finally { _selecting = false; }
        }

        /// <summary>Host: whether a pointer on this object reaches it (it is active and no enabled CanvasGroup on it or above blocks raycasts).</summary>
        public static bool IsPointerTarget(GameObject go)
        {
            if (go == null || !go.activeInHierarchy) return false;
            for (Transform t = go.transform; t != null; t = t.parent)
                foreach (CanvasGroup group in t.gameObject.GetComponents<CanvasGroup>())
                    if (group.enabled && !group.blocksRaycasts) return false;
            return true;
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            _enabledSystems.Remove(this);
            _enabledSystems.Add(this);
        }

        protected override void OnDisable()
        {
            if (_currentInputModule != null)
            {
                BaseInputModule module = _currentInputModule;
                _currentInputModule = null;
                module.DeactivateModule();
            }
            _enabledSystems.Remove(this);
            base.OnDisable();
        }

        // Runs the first enabled, supported input module of this object, switching modules when that changes.
        private void Update()
        {
            if (current != this) return;
            BaseInputModule chosen = null;
            foreach (BaseInputModule module in GetComponents<BaseInputModule>())
                if (module.IsModuleSupported() && module.ShouldActivateModule())
                {
                    chosen = module;
                    break;
                }
            if (!ReferenceEquals(chosen, _currentInputModule))
            {
                BaseInputModule previous = _currentInputModule;
                _currentInputModule = chosen;
                if (previous != null) previous.DeactivateModule();
                if (chosen != null) chosen.ActivateModule();
            }
            if (_currentInputModule != null)
            {
                _currentInputModule.UpdateModule();
                _currentInputModule.Process();
            }
        }
    }
}
