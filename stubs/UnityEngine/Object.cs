// A plain stand-in for the Unity engine: objects, components and scripts.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static Object Instantiate(Object original)
        {
            // Only GameObjects can be cloned here, and any other Object fails the cast; Unity also
            // instantiates components.
            return ((GameObject)original).Clone();
        }

        /// <summary>
        /// Does nothing here, while Unity destroys the object.
        /// </summary>
        public static void Destroy(Object obj)
        {
        }
    }

    public class GameObject : Object
    {
        List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public Rigidbody2D rigidbody2D
        {
            get { return GetComponent<Rigidbody2D>(); }
        }

        /// <summary>
        /// Only the flag changes; Unity also sends OnEnable or OnDisable to the object's scripts.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)Add(new T());
        }

        Component Add(Component component)
        {
            component.gameObject = this;
            component.awake = false;
            components.Add(component);
            FrameLoop.components.Add(component);
            return component;
        }

        internal GameObject Clone()
        {
            var clone = (GameObject)MemberwiseClone();
            clone.components = new List<Component>();
            foreach (var component in components)
            {
                clone.Add(component.Copy());
            }
            clone.transform = clone.GetComponent<Transform>();
            return clone;
        }
    }

    public class Component : Object
    {
        internal bool awake;

        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public Rigidbody2D rigidbody2D
        {
            get { return gameObject.rigidbody2D; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        internal Component Copy()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        public Transform parent;
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(string methodName)
        {
            FrameLoop.Start(this, (IEnumerator)Send(methodName));
        }

        public void StartCoroutine(string methodName, object value)
        {
            FrameLoop.Start(this, (IEnumerator)Send(methodName, value));
        }

        public void Invoke(string methodName, float time)
        {
            FrameLoop.Start(this, InvokeAfter(methodName, time));
        }

        IEnumerator InvokeAfter(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Send(methodName);
        }

        internal object Send(string methodName, params object[] args)
        {
            var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return method == null ? null : method.Invoke(this, args);
        }
    }
}
