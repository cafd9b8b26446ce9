// Stand-in for the Unity engine (UnityEngine), not the engine itself: the objects, components and frame loop
// that the game's scripts call, plus what the host program (example/) needs to build scenes and run frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        // The scripts destroy GameObjects only.
        public static void Destroy(Object obj)
        {
            ((GameObject)obj).DestroyTree();
        }

        /// <summary>
        /// Only a GameObject works here, since a Component fails the cast, whereas Unity accepts
        /// one and keeps its GameObject. LoadScene reads this flag on root objects alone.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in GameObject.all.ToArray())
            {
                T found = go.GetComponent<T>();
                if (found != null && go.activeInHierarchy) return found;
            }
            return null;
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;

        public GameObject(string name)
        {
            this.name = name;
            transform = new RectTransform();
            Attach(transform);
            all.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)Attach(new T());
        }

        public T GetComponent<T>()
        {
            return GetComponents<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public void SetActive(bool value)
        {
            if (value == activeSelf) return;
            activeSelf = value;
            // Only activation runs hooks here. Deactivating calls no OnDisable, whereas Unity
            // calls it on each enabled script.
            if (value) EnableTree();
        }

        // Finds inactive objects too, so that the host can reach every object of the scene by name.
        public static GameObject Find(string name)
        {
            // Unity's GameObject.Find returns only active objects. Here an active match comes
            // first and an inactive one is the fallback.
            return all.Find(go => go.name == name && go.activeInHierarchy) ?? all.Find(go => go.name == name);
        }

        // Calls the method on each component that has it; a method of the GameObject itself when none has it.
        public void SendMessage(string methodName, object value = null)
        {
            int arguments = value == null ? 0 : 1;
            object[] targets = components.Cast<object>().ToArray();
            // Unity sends only to the object's scripts. Falling back to the GameObject's own
            // methods, such as SetActive, happens in this stub alone.
            if (!targets.Any(target => Method(target, methodName, arguments) != null)) targets = new object[] { this };
            bool received = false;
            foreach (object target in targets)
            {
                MethodInfo method = Method(target, methodName, arguments);
                if (method == null) continue;
                received = true;
                ParameterInfo[] parameters = method.GetParameters();
                MonoBehaviour.Invoke(target, method, parameters.Length == 0 ? new object[0] : new[] { Convert.ChangeType(value, parameters[0].ParameterType, CultureInfo.InvariantCulture) });
            }
            if (!received) Debug.Log("SendMessage " + methodName + " has no receiver!");
        }

        static MethodInfo Method(object target, string methodName, int arguments)
        {
            return target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(method => method.Name == methodName && method.GetParameters().Length <= 1)
                .OrderBy(method => method.GetParameters().Length == arguments ? 0 : 1).FirstOrDefault();
        }

        Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        internal void EnableTree()
        {
            if (!activeInHierarchy) return;
            foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>()) behaviour.Enable();
            for (int i = 0; i < transform.childCount; i++) transform.GetChild(i).gameObject.EnableTree();
        }

        internal void DestroyTree()
        {
            destroyed = true;
            all.Remove(this);
            foreach (Component component in components) component.destroyed = true;
            while (transform.childCount > 0) transform.GetChild(0).gameObject.DestroyTree();
            transform.SetParent(null);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }
        public Vector3 localPosition { get; set; }
        public Vector3 position
        {
            // Positions only add offsets, with none of Unity's parent rotation or scale. A child
            // at (1, 0, 0) under a parent at (2, 3, 0) sits at (3, 3, 0).
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }
        public int childCount => children.Count;

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            // Also a plain offset from position, without Unity's rotation and scale.
            return position + point;
        }

        public override string ToString()
        {
            return "position " + position;
        }
    }

    public class RectTransform : Transform
    {
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Setting enabled calls no OnEnable or OnDisable here, unlike Unity. It only gates Start,
        /// Update and OnApplicationPause through Live.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            PlayerLoop.StartCoroutine(this, routine);
        }

        internal void Enable()
        {
            if (!awoken)
            {
                awoken = true;
                Call("Awake");
            }
            Call("OnEnable");
        }

        internal void Call(string methodName, params object[] arguments)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null) Invoke(this, method, arguments);
        }

        // As in Unity, an exception in a script is printed and the frame goes on.
        internal static void Invoke(object target, MethodInfo method, object[] arguments)
        {
            try
            {
                method.Invoke(target, arguments);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
            }
        }
    }

    // The engine's side of the host: it loads scenes, runs frames and coroutines, and sends the pause.
    public static class PlayerLoop
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float resumeTime;
            public int startFrame;
        }

        static readonly List<Routine> routines = new List<Routine>();

        public static Action<int> sceneBuilder;
        public static int frameCount { get; private set; }

        public static void LoadScene(int sceneBuildIndex)
        {
            // The old scene is removed and the new one built within this call, whereas Unity's
            // LoadScene completes in the next frame.
            foreach (GameObject go in GameObject.all.ToArray())
            {
                if (!go.kept && go.transform.parent == null && !go.destroyed) go.DestroyTree();
            }
            sceneBuilder(sceneBuildIndex);
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (!behaviour.awoken && behaviour.gameObject.activeInHierarchy) behaviour.Enable();
            }
        }

        public static void RunFrame()
        {
            frameCount++;
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (Live(behaviour) && !behaviour.started)
                {
                    behaviour.started = true;
                    behaviour.Call("Start");
                }
            }
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (Live(behaviour)) behaviour.Call("Update");
            }
            foreach (Routine routine in routines.ToArray())
            {
                if (routine.owner.destroyed || !routine.owner.gameObject.activeInHierarchy) routines.Remove(routine);
                else if (routine.startFrame < frameCount && Time.time >= routine.resumeTime) Advance(routine);
            }
            Input.buttonDown = false;
            Input.buttonUp = false;
        }

        public static void Pause(bool pause)
        {
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (Live(behaviour)) behaviour.Call("OnApplicationPause", pause);
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, body = body, startFrame = frameCount };
            routines.Add(routine);
            Advance(routine);
        }

        // A WWW that a coroutine yields is waited for when the coroutine reads its text.
        static void Advance(Routine routine)
        {
            bool running = false;
            try
            {
                running = routine.body.MoveNext();
            }
            catch (Exception e)
            {
                Debug.Log(e);
            }
            if (!running) routines.Remove(routine);
            else if (routine.body.Current is WaitForSeconds wait) routine.resumeTime = Time.time + wait.seconds;
        }

        static MonoBehaviour[] Behaviours()
        {
            return GameObject.all.ToArray().SelectMany(go => go.GetComponents<MonoBehaviour>()).ToArray();
        }

        static bool Live(MonoBehaviour behaviour)
        {
            return !behaviour.destroyed && behaviour.awoken && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }
    }
}
