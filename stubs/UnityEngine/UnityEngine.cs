// A stand-in for the Unity engine (UnityEngine and UnityEngine.UI), not the engine: only the members
// that the game's scripts call, plus the few that the host (example/, tests/) needs to play the
// engine's part: making objects, sending messages, setting the input and naming the build's scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        bool destroyed;

        /// <summary>
        /// Destruction takes effect at once here, unlike Unity, where Destroy waits until after the
        /// current frame's updates.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is null) return;
            obj.destroyed = true;
            if (obj is GameObject gameObject)
            {
                GameObject.live.Remove(gameObject);
                foreach (Object component in gameObject.components) component.destroyed = true;
            }
        }

        // As in the engine, a destroyed object compares equal to null.
        static bool Alive(Object obj) => !(obj is null) && !obj.destroyed;
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || !Alive(a) && !Alive(b);
        public static bool operator !=(Object a, Object b) => !(a == b);
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> live = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            live.Add(this);
        }

        /// <summary>
        /// No Awake or OnEnable is sent to the new component here, unlike Unity.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        // Calls the method of that name on every script of the object, as the engine calls Start,
        // Update or OnTriggerEnter2D.
        public void SendMessage(string methodName, object value = null)
        {
            // A message that no script has is ignored here, whereas Unity's default logs an error
            // that the message has no receiver.
            foreach (Component component in components.ToArray())
            {
                MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                method?.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
            }
        }

        public static GameObject[] FindGameObjectsWithTag(string tag) => live.Where(g => g.tag == tag).ToArray();
        public static GameObject FindWithTag(string tag) => live.FirstOrDefault(g => g.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        // The coroutine runs to its end at once.
        public void StartCoroutine(IEnumerator routine)
        {
            while (routine.MoveNext()) { }
        }

        public static void print(object message) => Debug.Log(message);
    }

    public struct Vector3
    {
        public float x, y, z;
        public static readonly Vector3 zero = new Vector3(0f, 0f, 0f);

        public Vector3(float x, float y, float z)
        {
            this.x = x; this.y = y; this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public static Vector3 ClampMagnitude(Vector3 vector, float maxLength)
        {
            float length = MathF.Sqrt(vector.x * vector.x + vector.y * vector.y + vector.z * vector.z);
            return length > maxLength ? vector * (maxLength / length) : vector;
        }

        public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
    }

    // Holds the angles it was made from, in degrees.
    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
    }

    public static class Random
    {
        static readonly System.Random source = new System.Random();
        public static float Range(float min, float max) => min + (float)source.NextDouble() * (max - min);
    }

    public enum KeyCode { Space = 32 }

    public static class Input
    {
        // The host sets these each frame, as the player's touches, clicks and keys would.
        public static int touchCount;
        public static bool mouseButtonDown, mouseButtonHeld, spaceKeyDown;

        public static bool GetMouseButtonDown(int button) => button == 0 && mouseButtonDown;
        public static bool GetMouseButton(int button) => button == 0 && mouseButtonHeld;
        public static bool GetKeyDown(KeyCode key) => key == KeyCode.Space && spaceKeyDown;
    }

    public static class Time
    {
        /// <summary>
        /// This is a settable fixed step here, unlike Unity, where deltaTime is read-only and
        /// measured each frame.
        /// </summary>
        public static float deltaTime = 0.02f;
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        /// <summary>
        /// Values are kept in memory only and are lost when the process ends, unlike Unity, which
        /// stores them on the device.
        /// </summary>
        public static int GetInt(string key) => prefs.GetValueOrDefault(key) as int? ?? 0;
        public static string GetString(string key) => prefs.GetValueOrDefault(key) as string ?? "";
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static void SetString(string key, string value) => prefs[key] = value;
        public static void DeleteAll() => prefs.Clear();
    }

    public static class Application
    {
        // The build's scenes: the host names them by build index and makes each one's objects.
        public static string[] levelNames = new string[0];
        public static Action<int> makeLevel = index => { };

        public static int loadedLevel { get; private set; }
        public static string loadedLevelName => levelNames[loadedLevel];

        public static void LoadLevel(string name) => LoadLevel(Array.IndexOf(levelNames, name));

        public static void LoadLevel(int index)
        {
            foreach (GameObject old in GameObject.live.ToArray()) Object.Destroy(old);
            loadedLevel = index;
            makeLevel(index);
            GameObject[] made = GameObject.live.ToArray();
            foreach (GameObject gameObject in made) gameObject.SendMessage("OnLevelWasLoaded", index);
            foreach (GameObject gameObject in made) gameObject.SendMessage("Start");
        }

        // The level is loaded before the operation is handed back.
        public static AsyncOperation LoadLevelAsync(string name)
        {
            LoadLevel(name);
            return new AsyncOperation();
        }
    }

    public class AsyncOperation { }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class SystemInfo
    {
        /// <summary>
        /// This gives the machine's name here, not a per-device identifier as in Unity.
        /// </summary>
        public static string deviceUniqueIdentifier => Environment.MachineName;
    }

    // Posts the form at once, url-encoded, as the engine sends a form without files.
    public class WWW
    {
        public string error, text;

        public WWW(string url, WWWForm form)
        {
            try
            {
                using HttpClient client = new HttpClient();
                HttpResponseMessage response = client.PostAsync(url, new FormUrlEncodedContent(form.fields)).Result;
                text = response.Content.ReadAsStringAsync().Result;
                if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                error = e.GetBaseException().Message;
            }
        }
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
    }

    public class WaitForSeconds
    {
        /// <summary>
        /// The constructor blocks the thread here, unlike Unity, where the object only tells a
        /// coroutine how long to wait.
        /// </summary>
        public WaitForSeconds(float seconds) => System.Threading.Thread.Sleep((int)(seconds * 1000));
    }

    public class Collider2D : Behaviour { }

    public class ParticleSystem : Component
    {
        public bool enableEmission = true;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;
        /// <summary>
        /// This only sets the flag here: nothing sounds, and isPlaying stays true until the host
        /// clears it, unlike Unity, where it is read-only and ends with the clip.
        /// </summary>
        public void Play() => isPlaying = true;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour { }
    public class Image : Behaviour { }
    public class Button : Behaviour { }

    public class InputField : Behaviour
    {
        public string text = "";
    }
}
