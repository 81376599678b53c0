// Stand-in for the Unity engine: objects, components and the scene's hierarchy, as the game's scripts call them.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Base of everything the engine names.
    /// </summary>
    public class Object
    {
        /// <summary>The object's name.</summary>
        public string name { get; set; }

        /// <summary>Destroys a GameObject, its children and their components at the end of the frame.</summary>
        public static void Destroy(Object obj) => PlayerLoop.destroyed.Add((GameObject)obj);
    }

    /// <summary>
    /// An object of the current scene: its components, its place in the hierarchy and whether it is active.
    /// </summary>
    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        /// <summary>Makes an active object in the current scene, with its Transform.</summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            SceneManager.sceneObjects.Add(this);
        }

        /// <summary>The object's place in the hierarchy.</summary>
        public Transform transform { get; }
        /// <summary>The object itself.</summary>
        public GameObject gameObject => this;
        /// <summary>Whether the object itself is set active.</summary>
        public bool activeSelf { get; private set; } = true;
        /// <summary>Whether the object and all its parents are active.</summary>
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>Activates or deactivates the object.</summary>
        public void SetActive(bool value) => activeSelf = value;

        /// <summary>Adds a component; its Awake comes with the next frame in which the object is active.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        /// <summary>The first component of type T, or null.</summary>
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>The components of type T on this object and all below it, inactive ones only when asked.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return new T[0];
            }
            return components.OfType<T>()
                .Concat(transform.children.SelectMany(child => child.gameObject.GetComponentsInChildren<T>(includeInactive)))
                .ToArray();
        }

        /// <summary>Calls the method of that name on every component of the object that has one.</summary>
        public void SendMessage(string methodName)
        {
            foreach (Component component in components.ToArray())
            {
                PlayerLoop.Send(component, methodName);
            }
        }
    }

    /// <summary>
    /// Part of a GameObject.
    /// </summary>
    public class Component : Object
    {
        internal bool awoken, started;

        /// <summary>The object this component is part of.</summary>
        public GameObject gameObject { get; internal set; }
        /// <summary>The object's Transform.</summary>
        public Transform transform => gameObject.transform;

        /// <summary>The first component of type T on the same object, or null.</summary>
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    /// <summary>
    /// A component that can be enabled and disabled.
    /// </summary>
    public class Behaviour : Component
    {
        /// <summary>Whether the component gets its updates.</summary>
        public bool enabled { get; set; } = true;
        /// <summary>Enabled, on an object active in the hierarchy.</summary>
        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    /// <summary>
    /// Base of the game's scripts: messages are found by name, calls can be invoked later on scaled time.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        /// <summary>Calls the method after the given seconds.</summary>
        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0f);

        /// <summary>Calls the method after the given seconds, then every repeatRate seconds.</summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            PlayerLoop.invocations.Add(new PlayerLoop.Invocation(this, methodName, PlayerLoop.time + time, repeatRate));
        }

        /// <summary>Drops every call invoked on this component.</summary>
        public void CancelInvoke() => PlayerLoop.invocations.RemoveAll(invocation => invocation.target == this);
    }

    /// <summary>
    /// The object's place in the hierarchy; enumerates its children.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();

        /// <summary>The parent, or null at the scene's root.</summary>
        public Transform parent { get; private set; }

        /// <summary>Moves the object under another one.</summary>
        public void SetParent(Transform parent)
        {
            this.parent?.children.Remove(this);
            this.parent = parent;
            parent?.children.Add(this);
        }

        /// <summary>The children, in order.</summary>
        public IEnumerator GetEnumerator() => children.GetEnumerator();
    }

    /// <summary>
    /// A data asset.
    /// </summary>
    public class ScriptableObject : Object
    {
    }

    /// <summary>
    /// A text file asset.
    /// </summary>
    public class TextAsset : Object
    {
        /// <summary>Makes the asset from its text.</summary>
        public TextAsset(string text)
        {
            this.text = text;
        }

        /// <summary>The file's text.</summary>
        public string text { get; }
    }
}
