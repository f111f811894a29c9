// A plain stand-in for the Unity engine, which can't run here: only the members that src/ and
// example/ call, and a small player loop that runs the scripts. It draws nothing; a sound that
// plays prints its clip's name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Removes a GameObject at once and does nothing for a component; Unity delays destruction
        /// to the end of the frame and would destroy the component.
        /// </summary>
        public static void Destroy(Object obj) { PlayerLoop.objects.Remove(obj as GameObject); }

        public static void DontDestroyOnLoad(Object target) { ((GameObject)target).kept = true; }

        public static T FindObjectOfType<T>() where T : Object
        {
            return PlayerLoop.Active<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;

        public GameObject(string name) { this.name = name; PlayerLoop.objects.Add(this); }

        public GameObject gameObject => this;
        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool value) { activeSelf = value; }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext()) PlayerLoop.routines.Add((this, routine));
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // The player loop: Frame runs one frame of the active objects' scripts, then their coroutines.
    public static class PlayerLoop
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static bool running = true;
        internal static readonly List<(MonoBehaviour owner, IEnumerator body)> routines = new List<(MonoBehaviour, IEnumerator)>();

        internal static IEnumerable<T> Active<T>()
        {
            return objects.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<T>();
        }

        static List<MonoBehaviour> Scripts()
        {
            return Active<MonoBehaviour>().ToList();
        }

        static void Call(MonoBehaviour script, string method)
        {
            script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, null);
        }

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            var due = routines.ToList();
            // Awake and Start wait for the next Frame here, while Unity calls Awake as soon as
            // AddComponent adds a script to an active object.
            foreach (var script in Scripts().Where(s => !s.awoken)) { script.awoken = true; Call(script, "Awake"); }
            foreach (var script in Scripts().Where(s => !s.started)) { script.started = true; Call(script, "Start"); }
            foreach (var script in Scripts()) Call(script, "Update");
            foreach (var routine in due)
            {
                bool alive = objects.Contains(routine.owner.gameObject);
                if (alive && routine.body.Current is WaitForSeconds wait && (wait.seconds -= deltaTime) > 0) continue;
                if (!alive || !routine.body.MoveNext()) routines.Remove(routine);
            }
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }

        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
    }

    public static class Application
    {
        public static void Quit() { PlayerLoop.running = false; }
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            if (!AudioListener.pause) Console.WriteLine("♪ " + clip.name);
        }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class SerializeField : Attribute { }

    public class HideInInspector : Attribute { }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }
}

namespace UnityEngine.Audio { }

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public float fillAmount = 1;
    }

    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The build settings' scene list: a builder for each scene, in build-index order.
        public static readonly List<Action> buildSettings = new List<Action>();

        public static void LoadScene(int sceneBuildIndex)
        {
            PlayerLoop.objects.RemoveAll(g => !g.kept);
            buildSettings[sceneBuildIndex]();
        }
    }
}
