// Stand-in for the Unity engine (UnityEngine, UnityEngine.Events), not the engine itself: plain
// objects, components and the frame that the project's code and the host use. Awake runs when a
// component is added and Start when the host runs the next frame (MonoBehaviour.RunStarts).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

        public float xMin => x;
        public float xMax => x + width;
        public float yMin => y;
        public float yMax => y + height;
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type type;

        public RequireComponent(Type type) { this.type = type; }
    }

    public class Object
    {
        public string name;

        // Nothing is destroyed here, so an object equals only itself and is true unless null.
        public static bool operator ==(Object x, Object y) => ReferenceEquals(x, y);
        public static bool operator !=(Object x, Object y) => !ReferenceEquals(x, y);
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();

        // There is one scene and nothing is unloaded.
        public static void DontDestroyOnLoad(Object target) { }
    }

    public sealed class GameObject : Object
    {
        static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();

        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            AddComponent(typeof(Transform));
            foreach (Type type in components)
                AddComponent(type);
            all.Add(this);
        }

        /// <summary>
        /// Matches only an active object whose whole name is equal, returning the earliest one
        /// created; Unity's GameObject.Find also accepts a path through the hierarchy, with '/'
        /// between names.
        /// </summary>
        public static GameObject Find(string name) => all.Find(o => o.activeSelf && o.name == name);

        /// <summary>
        /// Only sets the flag. Unity also calls OnEnable or OnDisable on the object's scripts, and
        /// it hides the children in the hierarchy, which this stub does not.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(required.type) == null)
                    AddComponent(required.type);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            // A RectTransform takes the place of the Transform, as in the engine.
            if (c is Transform t)
            {
                components.Remove(transform);
                transform = t;
            }
            components.Add(c);
            if (c is MonoBehaviour m)
                m.Added();
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);

        // Calls the named method on every MonoBehaviour of this object that has one.
        public void SendMessage(string methodName, object value)
        {
            // Only methods that take exactly one parameter are called, and components of inactive
            // objects are reached too. Unity also calls a parameterless method of that name, sends
            // nothing to inactive objects, and by default logs an error when no receiver exists.
            foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToArray())
                m.Call(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>
        /// Includes components on inactive children, unlike Unity's overload without
        /// includeInactive, which skips them.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            Collect(transform, found);
            return found.ToArray();
        }

        static void Collect<T>(Transform t, List<T> found)
        {
            found.AddRange(t.gameObject.components.OfType<T>());
            foreach (Transform child in t)
                Collect(child, found);
        }
    }

    public class MonoBehaviour : Component
    {
        static readonly List<MonoBehaviour> pending = new List<MonoBehaviour>();

        internal void Added()
        {
            Call("Awake");
            pending.Add(this);
        }

        // The host's frame: runs Start on each component added since the last frame.
        public static void RunStarts()
        {
            MonoBehaviour[] starting = pending.ToArray();
            pending.Clear();
            foreach (MonoBehaviour m in starting)
                m.Call("Start");
        }

        internal void Call(string method, params object[] args)
        {
            MethodInfo info = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info != null && info.GetParameters().Length == args.Length)
                info.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

    public class Transform : Component, IEnumerable
    {
        readonly List<Transform> children = new List<Transform>();
        Transform parent_transform;
        Vector3 local_position;

        public Transform parent
        {
            get => parent_transform;
            set
            {
                // The world position stays, as with SetParent(parent, true).
                Vector3 world = position;
                parent_transform?.children.Remove(this);
                parent_transform = value;
                value?.children.Add(this);
                position = world;
            }
        }

        public Vector3 position
        {
            // Only adds positions, as there is no rotation or scale; Unity also applies the
            // parents' rotation and scale.
            get => parent_transform == null ? local_position : parent_transform.position + local_position;
            set => local_position = parent_transform == null ? value : value - parent_transform.position;
        }

        public IEnumerator GetEnumerator() => children.GetEnumerator();
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 pivot = new Vector2(0.5f, 0.5f);

        // Relative to the pivot, with the size taken from sizeDelta.
        public Rect rect => new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y);
    }

    public class Camera : Component
    {
        public float orthographicSize = 5;

        // An orthographic camera: orthographicSize is half the view's height in world units.
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            // Always orthographic, and assumes the camera is not rotated: z is the plain world z
            // difference. A Unity camera is perspective unless made orthographic, and its
            // projection follows its rotation.
            Vector3 p = position - transform.position;
            float aspect = (float)Screen.width / Screen.height;
            return new Vector3(p.x / (2 * orthographicSize * aspect) + 0.5f, p.y / (2 * orthographicSize) + 0.5f, p.z);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Both stay 0 until SetResolution is called, and SetResolution applies at once. In Unity
        /// they hold the window's size, and a resolution change applies only after the current
        /// frame.
        /// </summary>
        public static int width { get; private set; }
        public static int height { get; private set; }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public class Canvas : Component
    {
        public bool overrideSorting;
        public int sortingOrder;
    }

    public class Renderer : Component
    {
        public int sortingOrder;
    }

    public static class Mathf
    {
        public static float Ceil(float f) => (float)Math.Ceiling(f);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogFormat(string format, params object[] args) => Console.WriteLine(format, args);
    }

    public static class Application
    {
        // UNITY_PERSISTENT_DATA_PATH points it elsewhere; the folder is made when missing.
        public static string persistentDataPath =>
            Directory.CreateDirectory(Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH")
                ?? Path.Combine(AppContext.BaseDirectory, "persistentData")).FullName;
    }

    public sealed class AudioClip : Object
    {
        float[] data;

        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, data = new float[lengthSamples * channels] };

        public void GetData(float[] data, int offsetSamples) =>
            Array.Copy(this.data, offsetSamples * channels, data, 0, Math.Min(data.Length, this.data.Length - offsetSamples * channels));

        public void SetData(float[] data, int offsetSamples) =>
            Array.Copy(data, 0, this.data, offsetSamples * channels, Math.Min(data.Length, this.data.Length - offsetSamples * channels));
    }

    // A device with no sound card: the clip holds silence, and the position advances with the time
    // since Start until the clip is full, when the recording stops.
    public static class Microphone
    {
        static AudioClip clip;
        static Stopwatch since;

        /// <summary>
        /// loop is ignored, so the recording stops once the clip is full; Unity would wrap to the
        /// clip's start and keep recording. The device name is also ignored by every call.
        /// </summary>
        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
        {
            clip = AudioClip.Create(deviceName ?? "Microphone", lengthSec * frequency, 1, frequency, false);
            since = Stopwatch.StartNew();
            return clip;
        }

        public static bool IsRecording(string deviceName) => clip != null && Recorded < clip.samples;

        public static int GetPosition(string deviceName) => clip == null ? 0 : (int)Math.Min(Recorded, clip.samples);

        public static void End(string deviceName) => clip = null;

        static long Recorded => (long)(since.Elapsed.TotalSeconds * clip.frequency);
    }

    public delegate void AndroidJavaRunnable();

    // No Java here: each call is printed with its arguments, and runOnUiThread runs its runnable.
    public class AndroidJavaObject
    {
        readonly string name;

        public AndroidJavaObject(string className) { name = className; }

        public void Call(string methodName, params object[] args)
        {
            Debug.Log(name + "." + methodName + "(" + string.Join(", ", args) + ")");
            if (methodName == "runOnUiThread")
                ((AndroidJavaRunnable)args[0])();
        }

        public void CallStatic(string methodName, params object[] args) => Call(methodName, args);

        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject => (T)new AndroidJavaObject(name + "." + fieldName);
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        UnityAction<T0> calls;

        public void AddListener(UnityAction<T0> call) => calls += call;

        public void Invoke(T0 arg0) => calls?.Invoke(arg0);
    }
}
