// Stand-in for the Unity engine (not a rebuild): objects, components and the message lifecycle,
// with only the members that the game's scripts call. Engine.cs drives it as the player would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        private string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object FindObjectOfType(Type type)
        {
            return FindObjectsOfType(type).FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        }

        private static IEnumerable<Object> FindObjectsOfType(Type type)
        {
            return Engine.objects.Where(o => o.activeInHierarchy)
                .SelectMany(o => o.components).Where(type.IsInstanceOfType).ToList();
        }

        public static void Destroy(Object obj)
        {
            // Destroys immediately, unlike Unity, which delays destruction until the end of the
            // current frame.
            if (obj is GameObject go)
                go.DestroyObject();
            else if (obj is Component component)
                component.DestroyComponent();
        }

        /// <summary>
        /// As in Unity, a destroyed object compares equal to null.
        /// </summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return this == other as Object;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public class Component : Object
    {
        internal bool awoken;
        internal bool live;
        internal bool started;

        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        /// <summary>
        /// Looks on this object first, then depth first through its active children.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T own = GetComponent<T>();
            if (own != null)
                return own;
            foreach (Transform child in transform.children)
            {
                if (!child.gameObject.activeInHierarchy)
                    continue;
                T found = child.GetComponentInChildren<T>();
                if (found != null)
                    return found;
            }
            return default(T);
        }

        public void SendMessage(string methodName)
        {
            gameObject.SendMessage(methodName);
        }

        /// <summary>
        /// Calls Awake the first time the object is active, and OnEnable or OnDisable whenever the
        /// component goes live or stops being live.
        /// </summary>
        internal void Refresh(bool active)
        {
            if (active && !awoken)
            {
                awoken = true;
                Engine.Send(this, "Awake");
            }
            bool shouldLive = active && !destroyed && (!(this is Behaviour behaviour) || behaviour.enabled);
            if (shouldLive && !live)
            {
                live = true;
                Engine.Send(this, "OnEnable");
            }
            else if (!shouldLive && live)
            {
                live = false;
                Engine.Send(this, "OnDisable");
            }
            if (!active)
                Engine.Stop(this, true);
        }

        internal void DestroyComponent()
        {
            if (destroyed)
                return;
            if (live)
            {
                live = false;
                Engine.Send(this, "OnDisable");
            }
            if (awoken)
                Engine.Send(this, "OnDestroy");
            destroyed = true;
            Engine.Stop(this, true);
            gameObject.components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                isEnabled = value;
                if (awoken)
                    Refresh(gameObject.activeInHierarchy);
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
            Engine.Stop(this, false);
        }

        public void Invoke(string methodName, float time)
        {
            Engine.Invoke(this, methodName, time);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal string scene;
        private bool isActive = true;

        public GameObject(string name)
        {
            this.name = name;
            scene = Engine.SceneForNewObject();
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public Transform transform { get; private set; }

        public bool activeSelf { get { return isActive; } }

        public bool activeInHierarchy
        {
            get { return isActive && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            isActive = value;
            Refresh();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        private Component AddComponent(Type type)
        {
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (!components.Any(require.type.IsInstanceOfType))
                    AddComponent(require.type);
            }
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            if (!Engine.building)
                component.Refresh(activeInHierarchy);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SendMessage(string methodName)
        {
            bool received = false;
            foreach (Component component in components.ToArray())
                received |= Engine.Send(component, methodName);
            if (!received)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        internal void Refresh()
        {
            if (destroyed || Engine.building)
                return;
            bool active = activeInHierarchy;
            foreach (Component component in components.ToArray())
                component.Refresh(active);
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.Refresh();
        }

        internal void DestroyObject()
        {
            if (destroyed)
                return;
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.DestroyObject();
            foreach (Component component in components.ToArray())
                component.DestroyComponent();
            destroyed = true;
            transform.parent = null;
            Engine.objects.Remove(this);
        }
    }

    public sealed class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        /// <summary>
        /// Without rotation or scale, the world position is the parent's plus the local one.
        /// </summary>
        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (!ReferenceEquals(parentTransform, null))
                    parentTransform.children.Remove(this);
                // The local position is kept, so the world position shifts. Unity keeps the world
                // position when parent is set.
                parentTransform = value;
                if (value != null)
                    value.children.Add(this);
            }
        }
    }
}
