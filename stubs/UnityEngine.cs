// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI), the host that loads the game's scenes and calls its scripts.
// It keeps the scene's objects, runs frames on the host's call and nothing more: nothing is drawn, played or simulated.
// Only the members the scripts call, and the few a host needs: Host.Frame, Input.Press, AddComponent, SetParent,
// SendMessage, activeSelf, Animator.GetBool, AudioSource.isPlaying, PlayerPrefs.DeleteAll.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static Object Instantiate(Object original)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var g = (GameObject)original;
            // Only a bare object with the name and tag is made here; Unity's Instantiate also
            // copies the original's components and children.
            return new GameObject(g.name + "(Clone)") { tag = g.tag };
        }

        public static void Destroy(Object obj)
        {
            // Removal happens at once here and only for a GameObject; Unity destroys at the end of
            // the frame and also removes a single component passed in.
            if (obj is not GameObject g) return;
            foreach (var child in g.transform.children) Destroy(child.gameObject);
            Host.objects.Remove(g);
        }

        public static T FindObjectOfType<T>() where T : Object =>
            Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new();
        bool active = true;
        public string tag = "Untagged";
        public Transform transform { get; }
        public bool activeSelf => active;
        internal bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        // Joins the current scene.
        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.objects.Add(this);
        }

        public void SetActive(bool value) => active = value;

        public static GameObject Find(string name) => Host.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public void SendMessage(string methodName, object value)
        {
            // A message nobody handles is ignored here; Unity's SendMessage, requiring a receiver
            // by default, logs an error.
            foreach (var b in components.OfType<MonoBehaviour>().ToList()) b.Call(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public static void print(object message) => Console.WriteLine(message);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Host.repeats.Add(new Host.Repeat(this, methodName, repeatRate) { due = Host.time + time });

        // Messages are found by name, private ones too.
        internal void Call(string methodName, params object[] args)
        {
            var m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : args, null);
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new();
        public Vector3 position;
        public Quaternion rotation;
        public Transform parent { get; private set; }

        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// Only a direct child's exact name matches here; Unity's Transform.Find also takes a
        /// slash-separated path to a deeper child.
        /// </summary>
        public Transform Find(string name) => children.FirstOrDefault(t => t.gameObject.name == name);

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }
    }

    public record struct Vector3(float x, float y, float z);

    public record struct Quaternion(float x, float y, float z, float w);

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class Collider : Component { }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.GetValueOrDefault(name);
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying never falls back to false in this stub; in Unity it turns false once the clip
        /// ends or Stop is called.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    // Kept in memory for the process.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new();
        public static int GetInt(string key, int defaultValue = 0) => ints.GetValueOrDefault(key, defaultValue);
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    public enum RuntimePlatform { OSXPlayer, IPhonePlayer, LinuxPlayer }

    public static class Application
    {
        static readonly List<string> buildIndex = new(); // scenes are not written: indices go in the order scenes are first loaded
        public static string loadedLevelName { get; private set; }
        public static int loadedLevel { get; private set; }
        /// <summary>
        /// Always LinuxPlayer here; Unity reports the platform the game actually runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;

        public static void LoadLevel(string name)
        {
            if (!buildIndex.Contains(name)) buildIndex.Add(name);
            LoadLevel(buildIndex.IndexOf(name));
        }

        // Ends the current scene; whoever opens the new one builds its objects.
        public static void LoadLevel(int index)
        {
            // The old objects go at once here; Unity finishes loading a scene in the next frame.
            Host.objects.Clear();
            Host.repeats.Clear();
            Host.time = 0;
            loadedLevel = index;
            loadedLevelName = buildIndex[index];
            Console.WriteLine("Scene loaded: " + loadedLevelName);
        }

        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);

        public static void Quit() => Console.WriteLine("Application.Quit");
    }

    public enum KeyCode { Escape = 27 }

    public static class Input
    {
        static readonly HashSet<KeyCode> pressed = new(), down = new();

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        // For the host: the key goes down in the next frame.
        public static void Press(KeyCode key) => pressed.Add(key);

        internal static void NextFrame()
        {
            down.Clear();
            down.UnionWith(pressed);
            pressed.Clear();
        }
    }

    public static class Resources
    {
        // A prefab is an asset, not part of the scene: Instantiate puts a copy there.
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (!File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".prefab"))) return null;
            var prefab = new GameObject(Path.GetFileName(path));
            Host.objects.Remove(prefab);
            return prefab;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    // For the host only: the scene's objects and the frame that Unity runs.
    public static class Host
    {
        internal static readonly List<GameObject> objects = new();
        internal static readonly List<Repeat> repeats = new();
        internal static float time; // since the scene loaded

        internal record Repeat(MonoBehaviour behaviour, string method, float rate)
        {
            public float due;
        }

        // One frame of the given seconds: Awake and Start before a script's first Update, then the Updates, then the
        // InvokeRepeating calls that fall due.
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            time += Time.deltaTime;
            Input.NextFrame();
            var behaviours = objects.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
            foreach (var b in behaviours.Where(b => !b.started && Live(b)))
            {
                b.started = true;
                // Awake waits for an enabled script here; Unity calls Awake on a disabled script
                // of an active object and holds back only Start.
                b.Call("Awake");
                b.Call("Start");
            }
            foreach (var b in behaviours.Where(Live)) b.Call("Update");
            foreach (var r in repeats.ToList())
                while (objects.Contains(r.behaviour.gameObject) && r.due <= time)
                {
                    r.due += r.rate;
                    r.behaviour.Call(r.method);
                }
        }

        static bool Live(MonoBehaviour b) => b.enabled && objects.Contains(b.gameObject) && b.gameObject.activeInHierarchy;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public float fillAmount = 1;
    }
}
