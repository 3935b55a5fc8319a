// Stand-in for the engine's objects: game objects, components, behaviours and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored here and AddComponent never adds required components, unlike Unity,
        /// which adds them automatically.
        /// </summary>
        public RequireComponent(Type type) { }
    }

    public class Object
    {
        public string name;
        internal bool destroyed;

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj) => Engine.toDestroy.Add(obj);

        public static void DontDestroyOnLoad(Object target)
        {
            // A component passed here is ignored, unlike Unity, which keeps the component's game
            // object.
            if (target is GameObject gameObject)
            {
                gameObject.kept = true;
            }
        }

        public static implicit operator bool(Object obj) => obj is not null && !obj.destroyed;
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (value == activeSelf)
            {
                return;
            }
            if (!value)
            {
                Engine.Switch(this, false);
            }
            activeSelf = value;
            if (value)
            {
                Engine.Switch(this, true);
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Awake is not called here, unlike Unity, which runs it during AddComponent on an
            // active object.
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>())
            {
                foreach (MethodInfo method in behaviour.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    ParameterInfo[] parameters = method.GetParameters();
                    if (method.Name == methodName && (parameters.Length == 0 || parameters.Length == 1 &&
                        (value == null ? !parameters[0].ParameterType.IsValueType : parameters[0].ParameterType.IsInstanceOfType(value))))
                    {
                        method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, parameters.Length == 0 ? null : new[] { value }, null);
                        received = true;
                    }
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        /// <summary>
        /// A tag that was never defined gives an empty array here, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
            => gameObject.SendMessage(methodName, value, options);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;

        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        // Calls a message such as Awake or Update, public or not, when the script has it.
        internal void Call(string message) => GetType()
            .GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)
            ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
    }

    // World positions only: a parent does not move its children. Rotation is about z.
    public class Transform : Component
    {
        public Vector3 position;
        float angle;
        readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }
        public int childCount => children.Count;
        public Vector3 up => new Vector3(-(float)Math.Sin(angle * Math.PI / 180), (float)Math.Cos(angle * Math.PI / 180), 0f);
        public Vector3 eulerAngles => new Vector3(0f, 0f, (angle % 360f + 360f) % 360f);

        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        /// <summary>
        /// The x and y angles are ignored, unlike Unity, which rotates about all three axes.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle) => angle += zAngle;
    }
}
