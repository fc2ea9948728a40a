// Stand-in for the Unity engine, not Unity itself: scene objects, components and the frame loop that
// calls the scripts' messages as Unity does. Scene is the stand-in's own: it does Unity's part of
// loading a scene and running its frames. Its state is global, like a loaded scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public static implicit operator bool(Object exists)
        {
            return (object)exists != null;
        }

        /// <summary>
        /// Removes a component at once. OnDisable is sent as Unity does when it destroys one.
        /// </summary>
        public static void Destroy(Object target)
        {
            Component component = (Component)target;
            component.gameObject.components.Remove(component);
            MonoBehaviour behaviour = target as MonoBehaviour;
            if (behaviour != null)
            {
                behaviour.enabled = false;
                Scene.behaviours.Remove(behaviour);
            }
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();

        public string name;
        public string tag = "Untagged";
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        public Collider collider
        {
            get { return GetComponent<Collider>(); }
        }

        public static GameObject Find(string name)
        {
            return all.FirstOrDefault(go => go.name == name);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return all.Where(go => go.tag == tag).ToArray();
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// The stand-in has no hierarchy, so the object itself is searched.
        /// </summary>
        public T GetComponentInChildren<T>() where T : Component
        {
            return GetComponent<T>();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);

            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour != null)
                Scene.Add(behaviour);

            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
        }

        public Renderer renderer
        {
            get { return GetComponent<Renderer>(); }
        }

        public Collider collider
        {
            get { return GetComponent<Collider>(); }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value)
                    return;

                isEnabled = value;
                Scene.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        public bool useGUILayout = true;

        public void StartCoroutine(IEnumerator routine)
        {
            Scene.Resume(routine);
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        public static int frameCount { get; internal set; }

        public static float deltaTime
        {
            get { return 0.02f; }
        }

        public static float time
        {
            get { return frameCount * deltaTime; }
        }
    }

    public static class Scene
    {
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static List<MonoBehaviour> loading;
        private static Dictionary<IEnumerator, float> routines = new Dictionary<IEnumerator, float>();

        /// <summary>
        /// Builds a scene as Unity loads one: every object and component exists, with its fields set,
        /// before the first Awake. Outside Load, AddComponent sends Awake and OnEnable at once.
        /// </summary>
        public static void Load(Action build)
        {
            loading = new List<MonoBehaviour>();
            build();
            List<MonoBehaviour> loaded = loading;
            loading = null;

            foreach (MonoBehaviour behaviour in loaded)
                Wake(behaviour);
        }

        /// <summary>
        /// Unloads the scene: enabled behaviours get OnDisable, then everything is dropped.
        /// </summary>
        public static void Clear()
        {
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
                behaviour.enabled = false;

            behaviours.Clear();
            routines.Clear();
            GameObject.all.Clear();
            loading = null;
            Time.frameCount = 0;
            GUILayout.Click(null, null);
        }

        /// <summary>
        /// Each frame: Start for behaviours that have not started, then FixedUpdate, Update, the
        /// coroutines that are due, and OnGUI.
        /// </summary>
        public static void RunFrames(int count)
        {
            for (int frame = 0; frame < count; ++frame)
            {
                Time.frameCount++;

                foreach (MonoBehaviour behaviour in behaviours.ToArray())
                {
                    if (behaviour.enabled && !behaviour.started)
                    {
                        behaviour.started = true;
                        Send(behaviour, "Start");
                    }
                }

                Broadcast("FixedUpdate");
                Broadcast("Update");

                foreach (KeyValuePair<IEnumerator, float> routine in routines.ToArray())
                {
                    if (Time.time + 0.0001f >= routine.Value)
                        Resume(routine.Key);
                }

                Broadcast("OnGUI");
                GUILayout.Click(null, null);
            }
        }

        internal static void Add(MonoBehaviour behaviour)
        {
            behaviours.Add(behaviour);
            if (loading != null)
                loading.Add(behaviour);
            else
                Wake(behaviour);
        }

        /// <summary>
        /// Runs a coroutine to its next yield: WaitForSeconds resumes it after that much game time,
        /// anything else on the next frame.
        /// </summary>
        internal static void Resume(IEnumerator routine)
        {
            routines.Remove(routine);
            if (!routine.MoveNext())
                return;

            WaitForSeconds wait = routine.Current as WaitForSeconds;
            routines[routine] = Time.time + (wait != null ? wait.seconds : Time.deltaTime);
        }

        /// <summary>
        /// Calls a message by name, private ones too, as Unity finds them.
        /// </summary>
        internal static void Send(object target, string message)
        {
            MethodInfo method = target.GetType().GetMethod(message,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (method != null)
                method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        private static void Wake(MonoBehaviour behaviour)
        {
            Send(behaviour, "Awake");
            if (behaviour.enabled)
                Send(behaviour, "OnEnable");
        }

        private static void Broadcast(string message)
        {
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                if (behaviour.enabled && behaviour.started)
                    Send(behaviour, message);
            }
        }
    }
}
