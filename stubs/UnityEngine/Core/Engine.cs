// Stand-in for the game engine: the runtime that a host program drives. It keeps the live objects,
// calls the scripts' lifecycle methods by name, runs coroutines, destruction and
// scene loads, and advances time by frames of 1/60 s with fixed steps of scaled time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every frame advances time by exactly this amount; Unity measures the real time between
        /// frames.
        /// </summary>
        public const float kFrameDuration = 1f / 60f;

        private static readonly List<GameObject> _objects = new List<GameObject>();
        private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        private static readonly List<Component> _pendingAwake = new List<Component>();
        private static readonly List<KeyValuePair<Object, float>> _delayedDestroys = new List<KeyValuePair<Object, float>>();
        private static readonly List<Object> _destroyQueue = new List<Object>();
        private static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> _methodCache = new Dictionary<(Type, string, int), MethodInfo>();
        private static bool _loading;
        private static string _pendingScene;
        private static float _fixedAccumulator;

        /// <summary>Where Debug lines, traces and scene names go.</summary>
        public static Action<string> Output = Console.WriteLine;
        /// <summary>When on, animator parameters set and sounds played are printed.</summary>
        public static bool Trace { get; set; }
        public static bool QuitRequested { get; private set; }
        public static string ActiveSceneName { get; private set; } = string.Empty;
        /// <summary>Raised by Reset so that other stand-ins clear their static state.</summary>
        public static event Action ResetEvent;

        public static void RegisterScene(string name, Action builder) { _scenes[name] = builder; }
        public static bool HasScene(string name) { return _scenes.ContainsKey(name); }

        public static void TraceLine(string line) { if (Trace) Output(line); }

        /// <summary>Destroys every object and clears the engine's state: a fresh world with its own data folder.</summary>
        public static void Reset(string dataPath, SystemLanguage language)
        {
            foreach (GameObject go in _objects.ToList()) DestroyNow(go);
            _objects.Clear();
            _coroutines.Clear();
            _pendingAwake.Clear();
            _delayedDestroys.Clear();
            _destroyQueue.Clear();
            _pendingScene = null;
            _loading = false;
            _fixedAccumulator = 0f;
            QuitRequested = false;
            ActiveSceneName = string.Empty;
            Application.Setup(dataPath, language);
            Time.Reset();
            Input.Reset();
            PlayerPrefs.Reload();
            Debug.ErrorCount = 0;
            ResetEvent?.Invoke();
        }

        #region objects

        internal static void Register(GameObject go) { _objects.Add(go); }
        internal static IEnumerable<GameObject> AllGameObjects() { return _objects.Where(o => !o._destroyed).ToList(); }

        internal static IEnumerable<GameObject> Hierarchy(GameObject root)
        {
            yield return root;
            foreach (Transform child in root._transform._children.ToList())
                foreach (GameObject go in Hierarchy(child._gameObject)) yield return go;
        }

        internal static void ComponentAdded(Component c)
        {
            if (_loading || !c._gameObject.activeInHierarchy)
            {
                if (_loading) _pendingAwake.Add(c);
                return;
            }
            Awake(c);
            EnableIfNeeded(c);
        }

        private static void Awake(Component c)
        {
            if (c._awoken || c._destroyed) return;
            c._awoken = true;
            Call(c, "Awake");
        }

        private static bool ShouldBeEnabled(Component c)
        {
            return !c._destroyed && c._awoken && c._gameObject.activeInHierarchy && (!(c is Behaviour b) || b.enabled);
        }

        private static void EnableIfNeeded(Component c)
        {
            bool should = ShouldBeEnabled(c);
            if (should == c._enabledCalled) return;
            c._enabledCalled = should;
            Call(c, should ? "OnEnable" : "OnDisable");
        }

        internal static void EnabledChanged(Behaviour b) { if (b._awoken) EnableIfNeeded(b); }

        internal static List<GameObject> ActiveSnapshot(GameObject go) { return Hierarchy(go).Where(g => g.activeInHierarchy).ToList(); }

        internal static void ActivationChanged(GameObject go, List<GameObject> before)
        {
            if (_loading) return;
            foreach (GameObject g in Hierarchy(go).ToList())
            {
                bool wasActive = before.Contains(g);
                if (wasActive == g.activeInHierarchy) continue;
                if (g.activeInHierarchy)
                {
                    foreach (Component c in g._components.ToList()) Awake(c);
                    foreach (Component c in g._components.ToList()) EnableIfNeeded(c);
                }
                else
                {
                    foreach (Component c in g._components.ToList())
                    {
                        EnableIfNeeded(c);
                        StopCoroutines(c as MonoBehaviour, co => true);
                    }
                }
            }
        }

        internal static void Destroy(Object obj, float t)
        {
            if (ReferenceEquals(obj, null) || obj._destroyed) return;
            if (t > 0f) _delayedDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
            else if (!obj._destroyRequested)
            {
                obj._destroyRequested = true;
                _destroyQueue.Add(obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj._destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go._transform._children.ToList()) DestroyNow(child._gameObject);
                foreach (Component c in go._components.ToList()) DestroyComponent(c);
                go._destroyed = true;
                if (go._transform._parent != null) go._transform._parent._children.Remove(go._transform);
                _objects.Remove(go);
            }
            else if (obj is Component c)
            {
                // Destroying a Transform takes its whole GameObject here; Unity refuses it with an
                // error and destroys nothing.
                if (c is Transform) DestroyNow(c._gameObject);
                else
                {
                    DestroyComponent(c);
                    c._gameObject._components.Remove(c);
                }
            }
            else obj._destroyed = true;
        }

        private static void DestroyComponent(Component c)
        {
            if (c._destroyed) return;
            if (c._enabledCalled)
            {
                c._enabledCalled = false;
                Call(c, "OnDisable");
            }
            StopCoroutines(c as MonoBehaviour, co => true);
            if (c._awoken) Call(c, "OnDestroy");
            c._destroyed = true;
        }

        internal static Object Instantiate(Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            if (original is ScriptableObject so) return Cloner.CloneScriptableObject(so);
            GameObject source = original as GameObject ?? ((Component)original)._gameObject;
            bool wasLoading = _loading;
            _loading = true;
            GameObject clone = Cloner.CloneHierarchy(source, out Dictionary<Object, Object> map);
            _loading = wasLoading;
            foreach (GameObject g in Hierarchy(clone)) _pendingAwake.RemoveAll(c => c._gameObject == g);
            if (parent != null) clone._transform.SetParent(parent, false);
            if (position.HasValue) clone._transform.position = position.Value;
            if (rotation.HasValue) clone._transform.rotation = rotation.Value;
            if (wasLoading) foreach (GameObject g in Hierarchy(clone)) _pendingAwake.AddRange(g._components);
            else AwakeHierarchy(clone);
            return original is GameObject ? clone : map[original];
        }

        private static void AwakeHierarchy(GameObject root)
        {
            List<GameObject> all = Hierarchy(root).Where(g => g.activeInHierarchy).ToList();
            foreach (GameObject g in all)
                foreach (Component c in g._components.ToList())
                {
                    Awake(c);
                    EnableIfNeeded(c);
                }
        }

        #endregion

        #region lifecycle calls

        internal static MethodInfo FindMethod(Type type, string name, int parameterCount)
        {
            var key = (type, name, parameterCount);
            if (_methodCache.TryGetValue(key, out MethodInfo cached)) return cached;
            MethodInfo found = null;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && !m.IsGenericMethod && (parameterCount < 0 ? m.GetParameters().Length <= 1 : m.GetParameters().Length == parameterCount))
                    {
                        found = m;
                        break;
                    }
            _methodCache[key] = found;
            return found;
        }

        /// <summary>Calls a lifecycle method by name if the component's class has one; an IEnumerator result runs as a coroutine.</summary>
        internal static bool Call(Component c, string method, params object[] args)
        {
            MethodInfo m = FindMethod(c.GetType(), method, args.Length);
            if (m == null) return false;
            try
            {
                object result = m.Invoke(c, args.Length == 0 ? null : args);
                // Any lifecycle method returning IEnumerator becomes a coroutine here, Awake and
                // Update included; Unity runs only some, such as Start, that way.
                if (result is IEnumerator routine && c is MonoBehaviour mb) StartCoroutine(mb, routine, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            return true;
        }

        internal static bool SendMessage(GameObject go, string method, object value)
        {
            bool received = false;
            foreach (Component c in go._components.ToList())
            {
                if (!(c is MonoBehaviour) || c._destroyed) continue;
                MethodInfo m = FindMethod(c.GetType(), method, 1) ?? FindMethod(c.GetType(), method, 0);
                if (m == null) continue;
                received = true;
                Call(c, method, m.GetParameters().Length == 1 ? new[] { value } : new object[0]);
            }
            return received;
        }

        private static IEnumerable<Behaviour> LiveBehaviours()
        {
            foreach (GameObject go in _objects.ToList())
            {
                if (go._destroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go._components.ToList())
                    if (c is Behaviour b && !b._destroyed && b.enabled && b._awoken) yield return b;
            }
        }

        /// <summary>Calls a method by name on every live, enabled behaviour (OnApplicationPause, OnApplicationFocus, ...).</summary>
        public static void Broadcast(string method, params object[] args)
        {
            foreach (Behaviour b in LiveBehaviours().ToList())
                if (!b._destroyed && b.isActiveAndEnabled) Call(b, method, args);
        }

        private static void RunStarts()
        {
            foreach (Behaviour b in LiveBehaviours().ToList())
            {
                if (b._started || b._destroyed || !b.isActiveAndEnabled) continue;
                b._started = true;
                Call(b, "Start");
            }
        }

        #endregion

        #region coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (!owner._gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { _owner = owner, _methodName = methodName };
            co._stack.Push(routine);
            _coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> match)
        {
            if (ReferenceEquals(owner, null)) return;
            foreach (Coroutine co in _coroutines.Where(c => c._owner == (object)owner && match(c)).ToList())
            {
                co._done = true;
                _coroutines.Remove(co);
            }
        }

        // Runs a coroutine until it waits for something or ends.
        private static void Step(Coroutine co)
        {
            co._waitFor = null;
            while (co._stack.Count > 0)
            {
                IEnumerator top = co._stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    co._stack.Clear();
                    break;
                }
                if (co._done) return;
                if (!more)
                {
                    co._stack.Pop();
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested && !(current is CustomYieldInstruction))
                {
                    co._stack.Push(nested);
                    continue;
                }
                co._waitFor = current;
                if (current is WaitForSeconds w) co._resumeAt = Time.time + w._seconds;
                return;
            }
            co._done = true;
            _coroutines.Remove(co);
        }

        private static void ResumeCoroutines(Func<Coroutine, bool> ready)
        {
            foreach (Coroutine co in _coroutines.ToList())
            {
                if (co._done) continue;
                if (co._owner._destroyed || !co._owner._gameObject.activeInHierarchy)
                {
                    co._done = true;
                    _coroutines.Remove(co);
                    continue;
                }
                if (ready(co)) Step(co);
            }
        }

        private static bool ReadyAfterUpdate(Coroutine co)
        {
            object w = co._waitFor;
            if (w == null) return true;
            if (w is WaitForSeconds) return Time.time >= co._resumeAt;
            if (w is Coroutine other) return other._done;
            if (w is CustomYieldInstruction custom) return !custom.keepWaiting;
            return !(w is WaitForEndOfFrame || w is WaitForFixedUpdate);
        }

        #endregion

        #region frames and scenes

        /// <summary>Loads a scene now: every object but the kept ones is destroyed, then the scene's content is built and woken.</summary>
        public static void LoadSceneNow(string name)
        {
            if (!_scenes.TryGetValue(name, out Action builder))
                throw new ArgumentException("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
            _pendingScene = null;
            foreach (GameObject go in _objects.Where(o => o._transform._parent == null && !o._dontDestroyOnLoad).ToList()) DestroyNow(go);
            ActiveSceneName = name;
            Time.LevelLoaded();
            Output("scene: " + name);
            _loading = true;
            try { builder(); }
            finally { _loading = false; }
            List<Component> pending = _pendingAwake.ToList();
            _pendingAwake.Clear();
            // All pending Awake calls run before any OnEnable; Unity calls each script's OnEnable
            // right after that script's own Awake.
            foreach (Component c in pending)
                if (c._gameObject.activeInHierarchy) Awake(c);
            foreach (Component c in pending)
                if (c._awoken) EnableIfNeeded(c);
        }

        internal static void RequestScene(string name)
        {
            if (!_scenes.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return;
            }
            _pendingScene = name;
        }

        /// <summary>Runs one frame: fixed steps with physics, Update, coroutines, LateUpdate, OnGUI, end of frame, destruction, a requested scene load.</summary>
        public static void RunFrame()
        {
            Time.BeginFrame(kFrameDuration);
            Input.BeginFrame();
            RunStarts();
            _fixedAccumulator += Time.deltaTime;
            while (_fixedAccumulator >= Time.fixedDeltaTime - 1e-6f && Time.fixedDeltaTime > 0f)
            {
                _fixedAccumulator -= Time.fixedDeltaTime;
                Time.BeginFixedStep();
                foreach (Behaviour b in LiveBehaviours().ToList()) if (b._started && b.isActiveAndEnabled && !b._destroyed) Call(b, "FixedUpdate");
                Physics2D.Step(Time.fixedDeltaTime);
                ResumeCoroutines(co => co._waitFor is WaitForFixedUpdate);
                Time.EndFixedStep();
            }
            foreach (Behaviour b in LiveBehaviours().ToList()) if (b._started && b.isActiveAndEnabled && !b._destroyed) Call(b, "Update");
            ResumeCoroutines(ReadyAfterUpdate);
            foreach (Behaviour b in LiveBehaviours().ToList()) if (b._started && b.isActiveAndEnabled && !b._destroyed) Call(b, "LateUpdate");
            // OnGUI runs once per frame here with no GUI event; Unity calls it several times per
            // frame, at least once for layout and once for each event.
            foreach (Behaviour b in LiveBehaviours().ToList()) if (b._started && b.isActiveAndEnabled && !b._destroyed) Call(b, "OnGUI");
            ResumeCoroutines(co => co._waitFor is WaitForEndOfFrame);
            foreach (var pair in _delayedDestroys.Where(p => Time.time >= p.Value).ToList())
            {
                _delayedDestroys.Remove(pair);
                Destroy(pair.Key, 0f);
            }
            foreach (Object obj in _destroyQueue.ToList()) DestroyNow(obj);
            _destroyQueue.Clear();
            if (_pendingScene != null) LoadSceneNow(_pendingScene);
        }

        public static void RunSeconds(float seconds)
        {
            int frames = Mathf.Max(1, Mathf.RoundToInt(seconds / kFrameDuration));
            for (int i = 0; i < frames && !QuitRequested; i++) RunFrame();
        }

        internal static void Quit()
        {
            if (QuitRequested) return;
            Broadcast("OnApplicationQuit");
            PlayerPrefs.Save();
            // Objects stay alive and no OnDisable or OnDestroy follows; Unity tears down every
            // object when the application quits.
            QuitRequested = true;
        }

        #endregion
    }
}
