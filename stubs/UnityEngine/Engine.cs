/*
 * Stand-in for the Unity player loop, and the hooks the host uses to drive it (Engine is not Unity
 * API): the live objects, the messages found by name, scene loads, Instantiate, coroutines, Invoke
 * and the frame of 1/60 s.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal const string DONT_DESTROY_ON_LOAD = "DontDestroyOnLoad";
        private const BindingFlags ANY_INSTANCE = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private class Routine
        {
            internal MonoBehaviour Owner;
            internal IEnumerator Body;
            internal int ReadyFrame;
            internal float ReadyTime;
            internal bool AtEndOfFrame;
        }

        private static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
        private static readonly Dictionary<(Type, string), MethodInfo> _messages = new Dictionary<(Type, string), MethodInfo>();
        private static readonly List<Routine> _routines = new List<Routine>();
        private static readonly List<(MonoBehaviour owner, string method, float time)> _invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<GameObject> _objects = new List<GameObject>();
        internal static string _activeScene;
        internal static bool _building;
        internal static bool _inFrame;
        internal static int _frame;
        internal static KeyCode _pressedKey;
        private static AsyncOperation _pendingLoad;

        #region Host hooks
        public static bool QuitRequested { get; internal set; }

        public static void AddScene(string name, Action build)
        {
            _scenes[name] = build;
        }

        public static void PressKey(KeyCode key)
        {
            _pressedKey = key;
        }

        public static void Reset()
        {
            foreach (var root in _objects.Where(o => o.transform.parent == null).ToList())
            {
                Destroy(root);
            }
            _objects.Clear();
            _routines.Clear();
            _invokes.Clear();
            _scenes.Clear();
            SceneManager.Clear();
            DG.Tweening.Tween.Clear();
            PlayerPrefs._ints.Clear();
            _activeScene = null;
            _pendingLoad = null;
            _pressedKey = KeyCode.None;
            _frame = 0;
            QuitRequested = false;
            Debug.unityLogger.logEnabled = true;
            QualitySettings.SetQualityLevel(QualitySettings.names.Length - 1, false);
            Screen.safeArea = new Rect(0, 0, Screen.width, Screen.height);
            Input.mousePosition = Vector3.zero;
        }

        /// <summary>
        /// One frame runs in this order: a pending async load, Start on behaviours not yet started,
        /// Update, coroutines, due Invoke calls, tweens, then WaitForEndOfFrame routines. The
        /// pressed key is cleared last, so after PressKey(k) GetKeyDown(k) is true during the next
        /// Tick only.
        /// </summary>
        public static void Tick()
        {
            if (_pendingLoad != null && _pendingLoad.allowSceneActivation)
            {
                var operation = _pendingLoad;
                _pendingLoad = null;
                LoadScene(operation._sceneName);
                operation.isDone = true;
            }
            _inFrame = true;
            _frame++;
            foreach (var behaviour in ActiveBehaviours().Where(b => !b._started))
            {
                if (behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour._started = true;
                    Send(behaviour, "Start");
                }
            }
            foreach (var behaviour in ActiveBehaviours().Where(b => b._started))
            {
                if (behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                {
                    Send(behaviour, "Update");
                }
            }
            ResumeRoutines(false);
            foreach (var call in _invokes.Where(i => i.time <= Time.time).ToList())
            {
                _invokes.Remove(call);
                if (call.owner != null)
                {
                    Send(call.owner, call.method);
                }
            }
            DG.Tweening.Tween.StepAll(Time.deltaTime);
            ResumeRoutines(true);
            _inFrame = false;
            _pressedKey = KeyCode.None;
        }
        #endregion

        #region Scenes
        /// <summary>
        /// Awake and OnEnable of the new objects wait until build returns, then run in creation
        /// order before sceneLoaded is raised.
        /// </summary>
        internal static void LoadScene(string sceneName)
        {
            if (!_scenes.TryGetValue(sceneName, out var build))
            {
                Debug.LogError($"Scene '{sceneName}' couldn't be loaded");
                return;
            }
            foreach (var root in _objects.Where(o => o.transform.parent == null && o._scene != DONT_DESTROY_ON_LOAD).ToList())
            {
                Destroy(root);
            }
            if (_activeScene != null)
            {
                SceneManager.RaiseUnloaded(_activeScene);
            }
            _activeScene = sceneName;
            var first = _objects.Count;
            _building = true;
            try
            {
                build();
            }
            finally
            {
                _building = false;
            }
            WakeActive(_objects.Skip(first).ToList());
            SceneManager.RaiseLoaded(sceneName);
        }

        internal static AsyncOperation LoadSceneAsync(string sceneName)
        {
            if (!_scenes.ContainsKey(sceneName))
            {
                Debug.LogError($"Scene '{sceneName}' couldn't be loaded");
                return null;
            }
            return _pendingLoad = new AsyncOperation(sceneName);
        }
        #endregion

        #region Objects
        internal static IEnumerable<GameObject> ActiveObjects()
        {
            return _objects.Where(o => o.activeInHierarchy).ToList();
        }

        private static List<Behaviour> ActiveBehaviours()
        {
            return ActiveObjects().SelectMany(o => o._components).OfType<Behaviour>().ToList();
        }

        internal static IEnumerable<GameObject> Hierarchy(GameObject root)
        {
            yield return root;
            foreach (var child in root.transform._children.ToList())
            {
                foreach (var gameObject in Hierarchy(child.gameObject))
                {
                    yield return gameObject;
                }
            }
        }

        internal static bool MatchesPath(Transform transform, string[] path)
        {
            for (int i = path.Length - 1; i >= 0; i--, transform = transform.parent)
            {
                if (transform == null || transform.gameObject.name != path[i])
                {
                    return false;
                }
            }
            return true;
        }

        internal static void Attach(GameObject gameObject, Component component)
        {
            component.gameObject = gameObject;
            if (component is Transform transform && gameObject._components.Count > 0)
            {
                var old = gameObject.transform;
                transform.position = old.position;
                transform.SetParent(old.parent);
                old.SetParent(null);
                foreach (var child in old._children.ToList())
                {
                    child.SetParent(transform);
                }
                gameObject._components[0] = transform;
                return;
            }
            gameObject._components.Add(component);
        }

        /// <summary>Awake once, then OnEnable, for a behaviour that has become active.</summary>
        internal static void Wake(Behaviour behaviour)
        {
            if (!behaviour._awoken)
            {
                behaviour._awoken = true;
                Send(behaviour, "Awake");
            }
            if (behaviour.enabled && behaviour.gameObject.activeInHierarchy)
            {
                Send(behaviour, "OnEnable");
            }
        }

        /// <summary>Wakes each behaviour of the objects that are active in their hierarchy, in order.</summary>
        private static void WakeActive(List<GameObject> objects)
        {
            foreach (var gameObject in objects)
            {
                foreach (var behaviour in gameObject._components.OfType<Behaviour>().ToList())
                {
                    if (gameObject.activeInHierarchy)
                    {
                        Wake(behaviour);
                    }
                }
            }
        }

        internal static void SetActive(GameObject gameObject, bool value)
        {
            // While a scene or clone is being built, only the flag changes, and waking happens
            // after the build.
            if (_building)
            {
                gameObject._activeSelf = value;
                return;
            }
            var before = Hierarchy(gameObject).Where(o => o.activeInHierarchy).ToList();
            gameObject._activeSelf = value;
            var after = Hierarchy(gameObject).Where(o => o.activeInHierarchy).ToList();
            var changed = value ? after.Except(before) : before.Except(after);
            foreach (var behaviour in changed.SelectMany(o => o._components).OfType<Behaviour>().ToList())
            {
                if (value)
                {
                    Wake(behaviour);
                }
                else if (behaviour._awoken && behaviour.enabled)
                {
                    StopCoroutines(behaviour);
                    Send(behaviour, "OnDisable");
                }
            }
        }

        internal static void Destroy(GameObject gameObject)
        {
            if (gameObject._destroyed)
            {
                return;
            }
            var objects = Hierarchy(gameObject).ToList();
            if (gameObject.activeInHierarchy)
            {
                SetActive(gameObject, false);
            }
            foreach (var behaviour in objects.SelectMany(o => o._components).OfType<Behaviour>())
            {
                if (behaviour._awoken)
                {
                    Send(behaviour, "OnDestroy");
                }
            }
            gameObject.transform.SetParent(null);
            foreach (var destroyed in objects)
            {
                destroyed._destroyed = true;
                destroyed._components.ForEach(c => c._destroyed = true);
                _objects.Remove(destroyed);
            }
            _routines.RemoveAll(r => r.Owner._destroyed);
        }

        /// <summary>Instantiate: clones the hierarchy with its serialized fields, inner references pointing at the clones.</summary>
        internal static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            var building = _building;
            _building = true;
            var clone = CloneTree(original, null, map);
            foreach (var pair in map.Where(p => p.Key is Component))
            {
                foreach (var field in SerializedFields(pair.Key.GetType()))
                {
                    var value = field.GetValue(pair.Key);
                    // Object references inside the copied tree are redirected to their clones, but
                    // other reference values, lists included, are shared with the original, where
                    // Unity copies them.
                    field.SetValue(pair.Value, value is Object o && map.TryGetValue(o, out var inner) ? inner : value);
                }
            }
            clone.name = original.name + "(Clone)";
            _building = building;
            if (!_building)
            {
                WakeActive(Hierarchy(clone).ToList());
            }
            return clone;
        }

        private static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var clone = new GameObject(original.name) { tag = original.tag, _activeSelf = original._activeSelf };
            map[original] = clone;
            foreach (var component in original._components)
            {
                map[component] = clone.AddComponent(component.GetType());
            }
            clone.transform.SetParent(parent);
            foreach (var child in original.transform._children)
            {
                CloneTree(child.gameObject, clone.transform, map);
            }
            return clone;
        }

        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (; type != null && type != typeof(Object); type = type.BaseType)
            {
                foreach (var field in type.GetFields(ANY_INSTANCE))
                {
                    if ((field.IsPublic || field.IsDefined(typeof(SerializeField))) && !typeof(Delegate).IsAssignableFrom(field.FieldType))
                    {
                        yield return field;
                    }
                }
            }
        }
        #endregion

        #region Messages
        internal static void Send(Component target, string message)
        {
            var key = (target.GetType(), message);
            if (!_messages.TryGetValue(key, out var method))
            {
                for (var type = target.GetType(); type != null && method == null; type = type.BaseType)
                {
                    method = type.GetMethod(message, ANY_INSTANCE, null, Type.EmptyTypes, null);
                }
                _messages[key] = method;
            }
            method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        /// <summary>SendMessage: calls the method of that name on each MonoBehaviour of the object.</summary>
        internal static bool Call(GameObject gameObject, string methodName, object value)
        {
            var received = false;
            foreach (var behaviour in gameObject._components.OfType<MonoBehaviour>().ToList())
            {
                for (var type = behaviour.GetType(); type != null; type = type.BaseType)
                {
                    var method = type.GetMethods(ANY_INSTANCE).FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == (value == null ? 0 : 1));
                    if (method != null)
                    {
                        method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, value == null ? null : new[] { value }, null);
                        received = true;
                        break;
                    }
                }
            }
            return received;
        }

        internal static void Invoke(MonoBehaviour owner, string methodName, float time)
        {
            _invokes.Add((owner, methodName, Time.time + time));
        }
        #endregion

        #region Coroutines
        /// <summary>
        /// Runs the body to its first yield at once. An inactive owner is not checked, where Unity
        /// logs an error and does not start the coroutine.
        /// </summary>
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { Owner = owner, Body = body };
            if (Advance(routine))
            {
                _routines.Add(routine);
            }
            return new Coroutine();
        }

        internal static void StopCoroutines(Behaviour owner)
        {
            _routines.RemoveAll(r => r.Owner == owner);
        }

        private static void ResumeRoutines(bool atEndOfFrame)
        {
            foreach (var routine in _routines.ToList())
            {
                if (_routines.Contains(routine) && routine.AtEndOfFrame == atEndOfFrame && routine.ReadyFrame <= _frame && routine.ReadyTime <= Time.time)
                {
                    _routines.Remove(routine);
                    if (Advance(routine))
                    {
                        _routines.Add(routine);
                    }
                }
            }
        }

        /// <summary>Runs the routine to its next yield and notes when it may go on; false once it has ended.</summary>
        private static bool Advance(Routine routine)
        {
            if (!routine.Body.MoveNext())
            {
                return false;
            }
            var wait = routine.Body.Current;
            routine.AtEndOfFrame = wait is WaitForEndOfFrame;
            // A yield of null at frame 5 is ready at frame 6. WaitForEndOfFrame during a Tick is
            // ready at that Tick's end. WaitForSeconds(0.5) at time 1.0 is ready at time 1.5,
            // which is frame 90.
            routine.ReadyFrame = routine.AtEndOfFrame && _inFrame ? _frame : _frame + 1;
            routine.ReadyTime = wait is WaitForSeconds seconds ? Time.time + seconds._seconds : 0f;
            return true;
        }
        #endregion
    }
}
