// Stand-in for the game engine: scene objects, their components, lookups and messages.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1,
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        bool _active = true;

        /// <summary>
        /// Any string is accepted, while Unity throws when a tag is not defined.
        /// </summary>
        public string tag = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool active)
        {
            this.name = name;
            _active = active;
            scene.Add(this);
            components.Add(new Transform { gameObject = this });
        }

        public Transform transform { get { return (Transform)components[0]; } }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        public bool activeSelf { get { return _active; } }

        public bool activeInHierarchy
        {
            get { return _active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>Activating an object wakes the components under it that have not woken yet.</summary>
        public void SetActive(bool value)
        {
            // Only Awake runs on activation; Unity also sends OnEnable, and OnDisable on
            // deactivation.
            _active = value;
            if (activeInHierarchy)
            {
                Wake();
            }
        }

        void Wake()
        {
            foreach (Component c in components.ToArray())
            {
                c.AwakeOnce();
            }
            foreach (Transform child in transform)
            {
                if (child.gameObject.activeSelf)
                {
                    child.gameObject.Wake();
                }
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(required.m_Type0) == null)
                {
                    AddComponent(required.m_Type0);
                }
            }
            Component c = AddComponentInternal(type);
            if (activeInHierarchy)
            {
                c.AwakeOnce();
            }
            return c;
        }

        internal Component AddComponentInternal(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        internal Component[] Components { get { return components.ToArray(); } }

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value)
        {
            SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        }

        /// <summary>
        /// Calls the named method, whatever its access, on every script of an active object, with the
        /// value when the method takes one.
        /// </summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!activeInHierarchy)
            {
                return;
            }
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                MethodInfo method = Component.FindMethod(c.GetType(), methodName, true);
                if (method == null)
                {
                    continue;
                }
                received = true;
                c.Call(method, method.GetParameters().Length == 1 ? new object[] { value } : null);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        /// <summary>
        /// Names are compared whole; Unity's GameObject.Find also accepts slash paths through the
        /// hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject g in scene.ToArray())
            {
                if (g.name == name && g.activeInHierarchy)
                {
                    return g;
                }
            }
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // An undefined tag gives an empty array here, whereas Unity throws a UnityException.
            return scene.FindAll(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }

        internal void DestroyTree()
        {
            foreach (Transform child in transform)
            {
                child.gameObject.DestroyTree();
            }
            destroyed = true;
            foreach (Component c in components)
            {
                c.destroyed = true;
            }
            scene.Remove(this);
            transform.parent = null;
        }
    }
}
