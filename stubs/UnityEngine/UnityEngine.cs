// A plain stand-in for the Unity engine, the host that loads the game's scripts: only the members
// that src/, the example and the tests call. There is no physics step, renderer or sound output;
// time, tilt, keys, platform and level name are set by the host (the example or a test).
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf = true;
        public Transform transform;
        private readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public void SetActive(bool value) { activeSelf = value; }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in components)
                if (component is T found)
                    return found;
            return null;
        }

        /// <summary>Calls the method of that name, private ones included, on each component that has it.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // Components without the method are skipped silently; Unity's default logs an error
            // when no component receives the message.
            foreach (Component component in components.ToArray())
            {
                MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (method != null)
                    method.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public Collider collider => GetComponent<Collider>();
        public Animation animation => GetComponent<Animation>();
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour { }

    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class HideInInspector : System.Attribute { }

    /// <summary>Moves and turns along the world axes.</summary>
    public class Transform : Component
    {
        public Vector3 position;
        /// <summary>
        /// Keeps the sum of every Rotate, so it can go negative or past 360, as the showroom test's
        /// -120 does; Unity reports these angles within 0 to 360.
        /// </summary>
        public Vector3 localEulerAngles;
        /// <summary>
        /// Unity's Translate without a space argument moves along the object's own axes; here it
        /// always uses world axes.
        /// </summary>
        public void Translate(float x, float y, float z) { position += new Vector3(x, y, z); }
        public void Rotate(float x, float y, float z) { localEulerAngles += new Vector3(x, y, z); }
    }

    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public record struct Color(float r, float g, float b, float a);

    public class Light : Behaviour
    {
        public Color color;
        public float intensity;
    }

    public class Material : Object { }

    public static class RenderSettings
    {
        public static bool fog;
        public static Color ambientLight;
        public static Material skybox;
    }

    public enum ForceMode { Force, Impulse }

    /// <summary>Forces change the velocity of a body of mass 1; nothing moves it.</summary>
    public class Rigidbody : Component
    {
        public bool useGravity;
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public void WakeUp() { }
        /// <summary>
        /// Force mode changes velocity at once, scaled by Time.deltaTime; Unity applies forces over
        /// its fixed physics step.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode) { velocity += mode == ForceMode.Impulse ? force : force * Time.deltaTime; }
        /// <summary>
        /// The position is ignored, so no spin results; Unity also adds torque about the centre of
        /// mass.
        /// </summary>
        public void AddForceAtPosition(Vector3 force, Vector3 position) { AddForce(force, ForceMode.Force); }
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class Animation : Behaviour
    {
        public bool isPlaying;
        /// <summary>
        /// isPlaying stays true from then on; Unity's turns false when the clip ends.
        /// </summary>
        public void Play() { isPlaying = true; }
    }

    public class AudioClip : Object
    {
        public float length;
    }

    /// <summary>Plays no sound: a clip counts as playing until it is stopped or, unless looped, its length has passed.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        private float startTime = float.NaN;
        public bool isPlaying => loop ? !float.IsNaN(startTime) : Time.time < startTime + clip.length;
        public void Play() { startTime = Time.time; }
        public void Stop() { startTime = float.NaN; }
    }

    public static class Random
    {
        private static System.Random random = new System.Random();
        public static void InitState(int seed) { random = new System.Random(seed); }
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Mathf
    {
        public static float Abs(float f) => System.Math.Abs(f);
        public static int RoundToInt(float f) => (int)System.Math.Round(f);
    }

    public static class Time
    {
        public static float deltaTime;
        public static float time;
    }

    public enum KeyCode { A, D }

    public static class Input
    {
        public static Vector3 acceleration;
        public static HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
        public static bool GetKey(KeyCode key) => keysHeld.Contains(key);
    }

    public enum RuntimePlatform { WindowsEditor, OSXEditor, Android }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static string loadedLevelName = "";
    }

    /// <summary>Kept in memory for the process.</summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static string GetString(string key) => prefs.TryGetValue(key, out object v) && v is string s ? s : "";
        public static void SetString(string key, string value) { prefs[key] = value; }
        public static int GetInt(string key) => prefs.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static void Save() { }
    }
}
