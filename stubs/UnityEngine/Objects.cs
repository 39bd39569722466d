// Stand-in of the Unity engine (UnityEngine): objects, components, transforms, behaviours and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's objects, game objects, transforms, behaviours, coroutines and time over a
    /// static Engine list and queue. Objects register when made, and Destroy and SetActive go
    /// through Engine. Coroutines are stepped by frame count, transforms carry translation only,
    /// and copies are made by reflection over public fields.
    /// </summary>
    public class Object
    {
        static int lastId;
        internal readonly int id = ++lastId;
        internal bool destroyed;
        string objectName = string.Empty;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        /// <summary>Copies a GameObject with its children and components; the copy is active.</summary>
        public static Object Instantiate(Object original)
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = ((GameObject)original).Copy(copies);
            copy.name = original.name + "(Clone)";
            foreach (Object made in copies.Values)
            {
                Component component = made as Component;
                if (component == null || component is Transform)
                {
                    continue;
                }
                foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    object value = field.GetValue(component);
                    Object reference = value as Object;
                    if (reference != null && copies.ContainsKey(reference))
                    {
                        field.SetValue(component, copies[reference]);
                    }
                }
            }
            copy.SetActive(true);
            return copy;
        }

        /// <summary>
        /// The rotation is ignored here, while Unity applies it to the clone.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = (GameObject)Instantiate(original);
            copy.transform.position = position;
            return copy;
        }

        /// <summary>Destroys the object at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if ((object)obj != null)
            {
                Engine.destroyQueue.Add(obj);
            }
        }

        /// <summary>Every live, active object of the type.</summary>
        public static T[] FindObjectsOfType<T>() where T : Component
        {
            // Only the first matching component of each game object is collected, so an object
            // holding two of the type yields one, whereas Unity returns every one.
            List<T> found = new List<T>();
            foreach (GameObject gameObject in Engine.objects)
            {
                T component = gameObject.GetComponent<T>();
                if (component != null && gameObject.activeInHierarchy)
                {
                    found.Add(component);
                }
            }
            return found.ToArray();
        }

        static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b))
            {
                return IsNull(a) && IsNull(b);
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return id; }
        public override string ToString() { return name; }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;
        public string tag = "Untagged";
        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }
        internal bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            active = value;
            Engine.Awaken(this);
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in components)
            {
                T found = component as T;
                if (found != null && !component.destroyed)
                {
                    return found;
                }
            }
            return null;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            Engine.Awaken(this);
            return component;
        }

        /// <summary>
        /// The name is compared whole here, while Unity walks a slash-separated path down the
        /// hierarchy.
        /// </summary>
        public static GameObject Find(string name) { return Find(name, null); }
        public static GameObject FindWithTag(string tag) { return Find(null, tag); }

        static GameObject Find(string name, string tag)
        {
            foreach (GameObject gameObject in Engine.objects)
            {
                if ((name == null || gameObject.name == name) && (tag == null || gameObject.tag == tag) && gameObject.activeInHierarchy)
                {
                    return gameObject;
                }
            }
            return null;
        }

        /// <summary>An inactive copy of this object and its children: engine components field by field, scripts by their public fields.</summary>
        internal GameObject Copy(Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(name);
            copy.tag = tag;
            copy.active = false;
            copies[this] = copy;
            copies[transform] = copy.transform;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.eulerAngles = transform.eulerAngles;
            foreach (Component component in components)
            {
                if (component is Transform)
                {
                    continue;
                }
                Component made = (Component)Activator.CreateInstance(component.GetType());
                foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    if (!field.IsInitOnly)
                    {
                        field.SetValue(made, field.GetValue(component));
                    }
                }
                made.gameObject = copy;
                copy.components.Add(made);
                copies[component] = made;
            }
            foreach (Transform child in transform.children.ToArray())
            {
                GameObject childCopy = child.gameObject.Copy(copies);
                childCopy.active = child.gameObject.active;
                childCopy.transform.parent = copy.transform;
                childCopy.transform.localPosition = child.localPosition;
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

        public Camera camera { get { return GetComponent<Camera>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
    }

    /// <summary>Position and parent; translation only.</summary>
    public sealed class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 eulerAngles;

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        /// <summary>Setting the parent keeps the world position.</summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                if (parentTransform != null)
                {
                    parentTransform.children.Remove(this);
                }
                parentTransform = value;
                if (value != null)
                {
                    value.children.Add(this);
                }
                position = world;
            }
        }

        public int childCount { get { return children.Count; } }

        /// <summary>The direct child with that name, or null.</summary>
        public Transform Find(string childName)
        {
            // Only direct children are searched and the name is compared whole, while Unity also
            // accepts a slash path to deeper children.
            foreach (Transform child in children)
            {
                if (child.name == childName)
                {
                    return child;
                }
            }
            return null;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(routine);
            coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine((IEnumerator)Engine.FindMessage(GetType(), methodName).Invoke(this, null));
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>A running coroutine: stepped once a frame, after Update, until its routine ends.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        readonly IEnumerator routine;
        internal bool done;
        int lastFrame = -1;
        float resumeTime;
        Coroutine waitingFor;

        internal Coroutine(IEnumerator routine) { this.routine = routine; }

        internal void Step()
        {
            if (done || lastFrame == Engine.frameCount || Time.time < resumeTime || waitingFor != null && !waitingFor.done)
            {
                return;
            }
            lastFrame = Engine.frameCount;
            if (!routine.MoveNext())
            {
                done = true;
                return;
            }
            WaitForSeconds wait = routine.Current as WaitForSeconds;
            resumeTime = wait == null ? 0 : Time.time + wait.seconds - 1e-4f;
            waitingFor = routine.Current as Coroutine;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// The required type is dropped, so AddComponent never adds it, whereas Unity adds the
        /// required component along with this one.
        /// </summary>
        public RequireComponent(Type requiredComponent) { }
    }

    public static class Time
    {
        /// <summary>Every frame lasts a thirtieth of a second.</summary>
        public static readonly float deltaTime = 1f / 30;
        public static float time { get; internal set; }
    }
}
