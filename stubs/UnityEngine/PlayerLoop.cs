// Stand-in for the Unity engine: the player loop, which runs the scripts' messages one frame at a time, and scene loading.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// The frame step that the host calls, in Unity's order: Awake for objects activated since, Start, FixedUpdate,
    /// Update, invoked calls, then the objects passed to Destroy, then a scene asked for with SceneManager.LoadScene.
    /// </summary>
    public static class PlayerLoop
    {
        internal record Invocation(MonoBehaviour target, string methodName, double time, float repeatRate);

        internal static readonly List<Invocation> invocations = new List<Invocation>();
        internal static readonly List<GameObject> destroyed = new List<GameObject>();
        // Scaled time since start, and the part of it that FixedUpdate has not stepped yet.
        internal static double time;
        private static float fixedTime;
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Runs one frame of the given length.</summary>
        public static void Step(float frameLength)
        {
            Time.deltaTime = frameLength * Time.timeScale;
            time += Time.deltaTime;
            Awaken();
            foreach (Component component in Running().Where(c => c.awoken && !c.started))
            {
                component.started = true;
                Send(component, "Start");
            }
            for (fixedTime += Time.deltaTime; fixedTime >= Time.fixedDeltaTime; fixedTime -= Time.fixedDeltaTime)
            {
                SendToStarted("FixedUpdate");
            }
            SendToStarted("Update");
            foreach (Invocation invocation in invocations.Where(i => i.time <= time).ToList())
            {
                invocations.Remove(invocation);
                if (invocation.repeatRate > 0f)
                {
                    invocations.Add(invocation with { time = invocation.time + invocation.repeatRate });
                }
                Send(invocation.target, invocation.methodName);
            }
            Input.EndFrame();
            destroyed.ForEach(Remove);
            destroyed.Clear();
            SceneManager.LoadPending();
        }

        /// <summary>Calls Awake once on each component of an active object, whose fields the scene has set.</summary>
        internal static void Awaken()
        {
            foreach (Component component in SceneComponents().Where(c => !c.awoken && c.gameObject.activeInHierarchy))
            {
                component.awoken = true;
                Send(component, "Awake");
            }
        }

        /// <summary>Calls the component's method of that name, private ones included, if it has one.</summary>
        internal static void Send(Component target, string methodName)
        {
            Type type = target.GetType();
            if (!messages.TryGetValue((type, methodName), out MethodInfo method))
            {
                method = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
                messages[(type, methodName)] = method;
            }
            method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        /// <summary>Removes the object and its children from the scene, with OnDestroy, and drops their invoked calls.</summary>
        internal static void Remove(GameObject gameObject)
        {
            if (!SceneManager.sceneObjects.Remove(gameObject))
            {
                return;
            }
            foreach (Transform child in gameObject.transform.children.ToList())
            {
                Remove(child.gameObject);
            }
            foreach (Component component in gameObject.components.Where(c => c.awoken))
            {
                Send(component, "OnDestroy");
            }
            invocations.RemoveAll(invocation => invocation.target.gameObject == gameObject);
        }

        private static List<Component> SceneComponents() => SceneManager.sceneObjects.SelectMany(o => o.components).ToList();

        private static IEnumerable<Component> Running() =>
            SceneComponents().Where(c => c.gameObject.activeInHierarchy && (c is not Behaviour behaviour || behaviour.enabled));

        private static void SendToStarted(string methodName)
        {
            foreach (Component component in Running().Where(c => c.started))
            {
                Send(component, methodName);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Loads scenes by name with the host's builders.
    /// </summary>
    public static class SceneManager
    {
        internal static readonly List<GameObject> sceneObjects = new List<GameObject>();
        private static string pendingScene;

        /// <summary>The host's builder for each scene name, which makes the scene's objects.</summary>
        public static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        /// <summary>The name of the scene loaded last.</summary>
        public static string activeSceneName { get; private set; }
        /// <summary>Every object of the current scene, in the order they were made.</summary>
        public static IReadOnlyList<GameObject> objects => sceneObjects;

        /// <summary>Loads the scene at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => pendingScene = sceneName;

        /// <summary>Destroys every object of the current scene, then builds the scene asked for and awakes it.</summary>
        internal static void LoadPending()
        {
            if (pendingScene == null)
            {
                return;
            }
            sceneObjects.ToList().ForEach(PlayerLoop.Remove);
            activeSceneName = pendingScene;
            pendingScene = null;
            builders[activeSceneName]();
            PlayerLoop.Awaken();
        }
    }
}
