/*
 * Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour and
 * MonoBehaviour. A destroyed object compares equal to null, as in Unity.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        private static int _nextId;
        private readonly int _id = ++_nextId;
        private string _name;
        internal bool _destroyed;

        public virtual string name
        {
            get { return _name; }
            set { _name = value; }
        }

        public int GetInstanceID()
        {
            return _id;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a._destroyed;
            bool bNull = b is null || b._destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o && this == o;
        }

        public override int GetHashCode()
        {
            return _id;
        }

        /// <summary>
        /// Takes effect at once, where Unity delays destruction to the end of the current update
        /// loop. A component passed here destroys its whole GameObject, where Unity removes just
        /// that component.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                Engine.Destroy(gameObject);
            }
            else if (obj is Component component)
            {
                Destroy(component.gameObject);
            }
            else if (!(obj is null))
            {
                obj._destroyed = true;
            }
        }

        /// <summary>
        /// Destroy is already immediate here, so this behaves exactly like Destroy.
        /// </summary>
        public static void DestroyImmediate(Object obj)
        {
            Destroy(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var gameObject = target as GameObject ?? ((Component)target).gameObject;
            var root = gameObject.transform;
            while (root.parent != null)
            {
                root = root.parent;
            }
            root.gameObject._scene = Engine.DONT_DESTROY_ON_LOAD;
        }

        /// <summary>
        /// Only a GameObject can be cloned here; a component throws InvalidCastException, where
        /// Unity clones its GameObject and returns the matching component.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)(Object)Engine.Clone((GameObject)(Object)original);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static Object FindObjectOfType(Type type)
        {
            return Engine.ActiveObjects().SelectMany(o => o._components).FirstOrDefault(type.IsInstanceOfType);
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.ActiveObjects().SelectMany(o => o._components).OfType<T>().ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return Engine.Hierarchy(gameObject).Where(o => o.activeInHierarchy)
                .SelectMany(o => o._components).OfType<T>().FirstOrDefault();
        }
    }

    public class Behaviour : Component
    {
        private bool _enabled = true;
        internal bool _awoken;
        internal bool _started;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value)
                {
                    return;
                }
                _enabled = value;
                if (_awoken && gameObject.activeInHierarchy)
                {
                    Engine.Send(this, value ? "OnEnable" : "OnDisable");
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }

        public void StopAllCoroutines()
        {
            Engine.StopCoroutines(this);
        }

        public void Invoke(string methodName, float time)
        {
            Engine.Invoke(this, methodName, time);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _activeSelf = true;
        internal string _scene = Engine._activeScene;

        public string tag { get; set; } = "Untagged";

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Engine._objects.Add(this);
            Engine.Attach(this, new Transform());
            foreach (var type in components)
            {
                AddComponent(type);
            }
        }

        public Transform transform => (Transform)_components[0];

        public bool activeSelf => _activeSelf;

        public bool activeInHierarchy => !_destroyed && _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            Engine.SetActive(this, value);
        }

        public T GetComponent<T>()
        {
            return _components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return _components.OfType<T>().ToArray();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            Engine.Attach(this, component);
            if (component is Behaviour behaviour && !Engine._building && activeInHierarchy)
            {
                Engine.Wake(behaviour);
            }
            return component;
        }

        public void SendMessage(string methodName, object value)
        {
            if (!Engine.Call(this, methodName, value))
            {
                Debug.LogError($"SendMessage {methodName} has no receiver!");
            }
        }

        public static GameObject Find(string name)
        {
            var path = name.Trim('/').Split('/');
            return Engine.ActiveObjects().FirstOrDefault(o => Engine.MatchesPath(o.transform, path));
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.ActiveObjects().FirstOrDefault(o => o.tag == tag);
        }
    }
}
