// Stand-in for the game engine: Animator (parameters, states, and the clip events a scene would
// hold, given by the host) and the legacy Animation component.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Unity's enum also has a physics-step update mode, which this stub lacks.
    /// </summary>
    public enum AnimatorUpdateMode { Normal, UnscaledTime }

    public struct AnimatorStateInfo
    {
        internal string _name;

        public bool IsName(string name) { return _name != null && (name == _name || name == "Base Layer." + _name); }
    }

    public class Animator : Behaviour
    {
        private static readonly Dictionary<int, string> _hashNames = new Dictionary<int, string>();

        [Serializable]
        private class ClipEvent { public string Parameter; public bool Value; public float Delay; public string Method; public string State; }

        [Serializable]
        private class PendingCall { public float Remaining; public string Method; }

        private List<ClipEvent> _events = new List<ClipEvent>();
        private List<ClipEvent> _stateEvents = new List<ClipEvent>();
        private List<PendingCall> _pending = new List<PendingCall>();
        private Dictionary<string, bool> _bools = new Dictionary<string, bool>();
        private Dictionary<string, float> _floats = new Dictionary<string, float>();
        private Dictionary<string, int> _triggers = new Dictionary<string, int>();
        private string _state;
        private string _entryState;
        private float _speed = 1f;
        private AnimatorUpdateMode _updateMode;

        /// <summary>UnscaledTime lets the clip events run while Time.timeScale is 0 (a pause menu).</summary>
        public AnimatorUpdateMode updateMode { get { return _updateMode; } set { _updateMode = value; } }

        #region host: the clip data a scene would hold

        /// <summary>When trigger `parameter` is set (value ignored) or bool `parameter` changes to `value`, the state
        /// becomes `state` (else the parameter's name) and, `delay` seconds of animator time later, `method` (if any)
        /// is sent to this object.</summary>
        public void AddEvent(string parameter, bool value, float delay, string method, string state = null)
        {
            _events.Add(new ClipEvent { Parameter = parameter, Value = value, Delay = delay, Method = method, State = state ?? parameter });
        }

        /// <summary>Whenever `state` is entered (Play, an event's state, the entry state), `method` is sent `delay` seconds later.</summary>
        public void AddStateEvent(string state, float delay, string method)
        {
            _stateEvents.Add(new ClipEvent { State = state, Delay = delay, Method = method });
        }

        /// <summary>The state entered when the animator is enabled or rebound (the controller's default state).</summary>
        public string EntryState { get { return _entryState; } set { _entryState = value; } }

        #endregion

        public static int StringToHash(string name)
        {
            uint hash = 2166136261;
            foreach (char ch in name)
            {
                hash ^= ch;
                hash *= 16777619;
            }
            int result = (int)hash;
            _hashNames[result] = name;
            return result;
        }

        private static string NameOf(int hash) { return _hashNames.TryGetValue(hash, out string name) ? name : hash.ToString(); }

        public void SetTrigger(int id) { SetTrigger(NameOf(id)); }

        public void SetTrigger(string name)
        {
            Engine.TraceLine($"animator {gameObject.name}: trigger {name}");
            _triggers[name] = Time.frameCount;
            bool used = false;
            foreach (ClipEvent e in _events.ToArray())
                if (e.Parameter == name)
                {
                    Fire(e);
                    used = true;
                }
            if (used) _triggers.Remove(name);
        }

        public void SetBool(int id, bool value) { SetBool(NameOf(id), value); }

        public void SetBool(string name, bool value)
        {
            bool old = _bools.TryGetValue(name, out bool b) && b;
            _bools[name] = value;
            if (old == value) return;
            Engine.TraceLine($"animator {gameObject.name}: bool {name}={value}");
            foreach (ClipEvent e in _events.ToArray())
                if (e.Parameter == name && e.Value == value) Fire(e);
        }

        public bool GetBool(string name)
        {
            // Here a trigger reads true only during the frame it was set, while in Unity it stays
            // set until a transition consumes it or ResetTrigger clears it.
            if (_triggers.TryGetValue(name, out int frame)) return frame == Time.frameCount;
            return _bools.TryGetValue(name, out bool value) && value;
        }

        public void SetFloat(int id, float value) { SetFloat(NameOf(id), value); }
        public void SetFloat(string name, float value) { _floats[name] = value; }

        public void Play(int stateNameHash, int layer, float normalizedTime) { Play(NameOf(stateNameHash), layer, normalizedTime); }
        /// <summary>
        /// In this stub the layer argument is ignored and normalizedTime defaults to 0, while Unity
        /// plays on the given layer and defaults normalizedTime to negative infinity.
        /// </summary>
        public void Play(string stateName, int layer = -1, float normalizedTime = 0f) { EnterState(stateName, normalizedTime); }

        /// <summary>
        /// layerIndex is ignored, so every layer reports the same single state, unlike Unity, which
        /// reports each layer's own state.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { _name = _state }; }

        public void Rebind()
        {
            ResetState();
            if (isActiveAndEnabled && _entryState != null) EnterState(_entryState, 0f);
        }

        /// <summary>Advances the animator's clock by deltaTime (times speed): due clip events are sent.</summary>
        public void Update(float deltaTime) { Advance(deltaTime * _speed); }

        private void Update()
        {
            Advance((_updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime) * _speed);
        }

        private void OnEnable()
        {
            if (_entryState != null) EnterState(_entryState, 0f);
        }

        private void OnDisable() { ResetState(); }

        private void ResetState()
        {
            _bools.Clear();
            _floats.Clear();
            _triggers.Clear();
            _pending.Clear();
            _state = null;
        }

        private void Fire(ClipEvent e)
        {
            if (!string.IsNullOrEmpty(e.Method)) _pending.Add(new PendingCall { Remaining = e.Delay, Method = e.Method });
            EnterState(e.State, 0f);
        }

        private void EnterState(string state, float normalizedTime)
        {
            _state = state;
            foreach (ClipEvent e in _stateEvents.ToArray())
                if (e.State == state) _pending.Add(new PendingCall { Remaining = e.Delay * (1f - Mathf.Clamp01(normalizedTime)), Method = e.Method });
        }

        private void Advance(float dt)
        {
            if (_pending.Count == 0) return;
            foreach (PendingCall p in _pending) p.Remaining -= dt;
            while (this != null)
            {
                PendingCall due = null;
                foreach (PendingCall p in _pending)
                    if (p.Remaining <= 0f && (due == null || p.Remaining < due.Remaining)) due = p;
                if (due == null) break;
                _pending.Remove(due);
                gameObject.SendMessage(due.Method, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    // The legacy animation component: it only holds whether it plays.
    public sealed class Animation : Behaviour
    {
        /// <summary>
        /// This stub returns true without playing anything, unlike Unity, whose Play starts the
        /// default clip and returns false when there is no clip.
        /// </summary>
        public bool Play()
        {
            return true;
        }
    }
}
