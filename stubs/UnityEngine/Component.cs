// Stand-in for the game engine: components, scripts and the transform hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal bool awoken;
        internal bool started;

        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public Renderer renderer { get { return gameObject.renderer; } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            T[] found = GetComponentsInChildren<T>();
            return found.Length > 0 ? found[0] : null;
        }

        /// <summary>This object's components of the type, then those of its active descendants.</summary>
        public T[] GetComponentsInChildren<T>() where T : Component
        {
            List<T> found = new List<T>();
            Collect(gameObject, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject g, List<T> found) where T : Component
        {
            foreach (Component c in g.Components)
            {
                if (c is T)
                {
                    found.Add((T)c);
                }
            }
            foreach (Transform child in g.transform)
            {
                if (child.gameObject.activeInHierarchy)
                {
                    Collect(child.gameObject, found);
                }
            }
        }

        /// <summary>A method of the script's class or its bases, any access, taking no value or one.</summary>
        internal static MethodInfo FindMethod(Type type, string name, bool withValue)
        {
            string key = type.FullName + "." + name + withValue;
            MethodInfo found;
            if (methods.TryGetValue(key, out found))
            {
                return found;
            }
            for (Type t = type; t != null && found == null && t != typeof(Component); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && (m.GetParameters().Length == 0 || (withValue && m.GetParameters().Length == 1)))
                    {
                        found = m;
                        break;
                    }
                }
            }
            methods[key] = found;
            return found;
        }

        /// <summary>Runs a script method; an exception is logged and the frame goes on, as in the engine.</summary>
        internal object Call(MethodInfo method, object[] args)
        {
            try
            {
                return method.Invoke(this, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal void Message(string name)
        {
            MethodInfo method = FindMethod(GetType(), name, false);
            if (method != null)
            {
                Call(method, null);
            }
        }

        internal void AwakeOnce()
        {
            if (!awoken && !destroyed)
            {
                awoken = true;
                Message("Awake");
            }
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field: changing it calls no OnEnable or OnDisable, unlike Unity's property.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the routine up to its first yield now, then on from the frame loop.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine(this, routine);
            c.Step();
            return c;
        }
    }

    public class Transform : Component, IEnumerable
    {
        readonly List<Transform> children = new List<Transform>();
        Transform _parent;

        public Vector3 localPosition;

        public Transform parent
        {
            get { return _parent; }
            set
            {
                if (_parent != null)
                {
                    _parent.children.Remove(this);
                }
                // Only the link changes and localPosition is kept, so the world position moves
                // with the new parent; Unity's parent setter keeps the world position.
                _parent = value;
                if (value != null)
                {
                    value.children.Add(this);
                }
            }
        }

        public Vector3 position
        {
            // Ignores parent rotation and scale, which Unity applies.
            get { return _parent == null ? localPosition : _parent.position + localPosition; }
            set { localPosition = _parent == null ? value : value - _parent.position; }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>The direct child of that name, or null.</summary>
        public Transform Find(string name)
        {
            // Names are compared whole, so a path such as a/b finds nothing, whereas Unity's
            // Transform.Find follows slash paths.
            return children.Find(t => t.name == name);
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }

        /// <summary>Turns the position about the point and axis by angle degrees.</summary>
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            // Only the position moves, while Unity's RotateAround also rotates the object.
            position = point + Quaternion.AngleAxis(angle, axis) * (position - point);
        }
    }
}
