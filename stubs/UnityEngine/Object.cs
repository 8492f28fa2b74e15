// Stands in for the Unity engine: objects, components and the transform hierarchy. Unity cannot
// run here, so only the members that the game and its example host call are kept.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Base of everything the engine holds by name.
    /// </summary>
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Lets the scripts test a reference with if (obj).
        /// </summary>
        public static implicit operator bool(Object value)
        {
            return !(value is null);
        }

        public static Object FindObjectOfType(Type type)
        {
            return Engine.LiveComponents().FirstOrDefault(type.IsInstanceOfType);
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.LiveComponents().OfType<T>().ToArray();
        }

        /// <summary>
        /// Keeps the component's object through scene loads; as in Unity, this works for a root
        /// object only.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            Engine.KeepOnLoad(((Component)target).gameObject);
        }
    }

    /// <summary>
    /// A named node of a scene that holds components; its Transform places it in the hierarchy.
    /// </summary>
    public class GameObject : Object
    {
        private readonly List<Component> components = new List<Component>();

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            this.AddComponent(typeof(RectTransform));
            foreach (Type type in components)
            {
                this.AddComponent(type);
            }
            Engine.AddRoot(this);
        }

        public Transform transform
        {
            get { return (Transform)this.components[0]; }
        }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            this.components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)this.AddComponent(typeof(T));
        }

        public T GetComponent<T>()
        {
            return this.components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return this.components.OfType<T>().ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return this.GetComponentsInChildren<T>().FirstOrDefault();
        }

        /// <summary>
        /// This object's components first, then each child's in child order, depth first.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>(this.components.OfType<T>());
            foreach (Transform child in this.transform.children)
            {
                found.AddRange(child.gameObject.GetComponentsInChildren<T>());
            }
            return found.ToArray();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform node = this.transform; node != null; node = node.parent)
            {
                T component = node.gameObject.GetComponent<T>();
                if (component != null)
                {
                    return component;
                }
            }
            return default(T);
        }

        /// <summary>
        /// Calls the named method, whatever its access, on every script of this object that has one.
        /// </summary>
        public void SendMessage(string methodName)
        {
            foreach (MonoBehaviour behaviour in this.GetComponents<MonoBehaviour>())
            {
                Engine.Call(behaviour, methodName);
            }
        }
    }

    /// <summary>
    /// A part of a GameObject; its name is the object's name.
    /// </summary>
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return this.gameObject.transform; }
        }

        public override string name
        {
            get { return this.gameObject.name; }
            set { this.gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return this.gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return this.gameObject.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return this.gameObject.GetComponentsInChildren<T>();
        }

        public T GetComponentInParent<T>()
        {
            return this.gameObject.GetComponentInParent<T>();
        }
    }

    /// <summary>
    /// A component that can be turned off.
    /// </summary>
    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    /// <summary>
    /// Base of the game's scripts: the engine calls their Awake, Start and Update, and runs their
    /// coroutines and Invoke calls on simulated time.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;

        public void Invoke(string methodName, float time)
        {
            Engine.Schedule(this, time, delegate { Engine.Call(this, methodName); });
        }

        /// <summary>
        /// Runs the routine up to its first yield now, and the rest as its waits run out.
        /// </summary>
        public void StartCoroutine(System.Collections.IEnumerator routine)
        {
            Engine.Step(this, routine);
        }
    }

    /// <summary>
    /// Position, scale and rotation about Z of an object, and its place among its parent's children.
    /// </summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private float angle;

        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent { get; private set; }

        public Transform root
        {
            get { return this.parent == null ? this : this.parent.root; }
        }

        public int childCount
        {
            get { return this.children.Count; }
        }

        public Transform GetChild(int index)
        {
            return this.children[index];
        }

        public void SetParent(Transform parent)
        {
            if (this.parent == null)
            {
                Engine.RemoveRoot(this.gameObject);
            }
            else
            {
                this.parent.children.Remove(this);
            }
            this.parent = parent;
            parent.children.Add(this);
        }

        /// <summary>
        /// The world angle: the parents' angles plus this one's, kept within 0 to 360.
        /// </summary>
        public Vector3 eulerAngles
        {
            get
            {
                float world = this.angle + (this.parent == null ? 0 : this.parent.eulerAngles.z);
                return new Vector3(0, 0, ((world % 360) + 360) % 360);
            }
        }

        public Quaternion rotation
        {
            get { return new Quaternion { eulerAngles = this.eulerAngles }; }
        }

        /// <summary>
        /// Only the turn about Z is kept: the game is flat.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo)
        {
            this.angle += zAngle;
        }
    }

    /// <summary>
    /// The transform of a UI object, with its size.
    /// </summary>
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }
}
