// A stand-in for the Unity engine, not the engine: game objects, components and the transform
// hierarchy, with the members that the scripts in src/ call and the few the example builds with.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        /// <summary>
        /// ToString gives the bare name in this stub, unlike Unity, which adds the type in brackets
        /// after the name.
        /// </summary>
        public override string ToString() => name;
    }

    public class GameObject : Object
    {
        public int layer;
        public bool activeSelf = true;
        public readonly Transform transform;
        readonly List<Component> mComponents = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>Finds an active object by name, as the engine does.</summary>
        public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name && o.activeInHierarchy);

        public void SetActive(bool value) => activeSelf = value;

        public void SetActiveRecursively(bool state)
        {
            activeSelf = state;
            foreach (var child in transform.children) child.gameObject.SetActiveRecursively(state);
        }

        /// <summary>Adds a component; a script gets its Awake at once.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            mComponents.Add(component);
            Engine.Call(component, "Awake");
            return component;
        }

        public T GetComponent<T>() where T : Component => mComponents.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() where T : Component => mComponents.OfType<T>().ToArray();

        public T GetComponentInChildren<T>() where T : Component
        {
            if (!activeInHierarchy) return null;
            return GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
        }

        /// <summary>Calls the named method on every script of this object, as a button or an animation event does.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (var behaviour in GetComponents<MonoBehaviour>()) received |= Engine.Call(behaviour, methodName, value);
            if (!received) Debug.Log("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() where T : Component => gameObject.GetComponentInChildren<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public static void print(object message) => Debug.Log(message);

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
    }

    /// <summary>Position and rotation are kept relative to the parent; scale is the object's own.</summary>
    public class Transform : Component
    {
        Transform mParent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get => mParent;
            // Setting parent here keeps localPosition and localRotation, so the world position
            // moves with the new parent, unlike Unity's parent setter, which keeps the world
            // position and rotation.
            set { mParent?.children.Remove(this); mParent = value; value?.children.Add(this); }
        }

        public Vector3 position
        {
            // This world position ignores every parent's scale, unlike Unity, where a parent's
            // scale also scales the child's offset.
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 forward
        {
            get => rotation * new Vector3(0, 0, 1);
            set => rotation = Quaternion.LookRotation(value, rotation);
        }

        public Vector3 right => rotation * new Vector3(1, 0, 0);

        public void LookAt(Vector3 worldPosition) => forward = worldPosition - position;
    }
}
