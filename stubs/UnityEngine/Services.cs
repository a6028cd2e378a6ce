// Stand-in for Unity's services: time, logging, application, saved preferences, resources, audio,
// physics and animation components, scene management and the navigation agent. Nothing is drawn or
// heard: what would be shown or played is printed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;

        /// <summary>The frame's length times timeScale: 0 while paused.</summary>
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine("[log] " + message); }
        public static void LogError(object message) { Console.WriteLine("[error] " + message); }

        public static void LogException(Exception e)
        {
            string[] trace = (e.StackTrace ?? "").Split('\n');
            Console.WriteLine("[exception] " + e.GetType().Name + ": " + e.Message + " " + trace[0].Trim());
        }
    }

    public static class Application
    {
        public static void OpenURL(string url) { Console.WriteLine("[open] " + url); }

        public static void Quit()
        {
            Console.WriteLine("[quit]");
            Host.quitRequested = true;
        }
    }

    /// <summary>Kept in a text file, one "key=type:value" a line, so values last between runs.</summary>
    public static class PlayerPrefs
    {
        /// <summary>PLAYERPREFS_FILE names the file; by default ".playerprefs" in the working folder.</summary>
        public static string path
        {
            get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? ".playerprefs"; }
        }

        static Dictionary<string, string> Load()
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            if (File.Exists(path))
                foreach (string line in File.ReadAllLines(path))
                {
                    int eq = line.IndexOf('=');
                    if (eq > 0)
                        values[line.Substring(0, eq)] = line.Substring(eq + 1);
                }
            return values;
        }

        static void Set(string key, string value)
        {
            Dictionary<string, string> values = Load();
            values[key] = value;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> pair in values)
                lines.Add(pair.Key + "=" + pair.Value);
            File.WriteAllLines(path, lines);
        }

        static string Get(string key, string type)
        {
            string value;
            return Load().TryGetValue(key, out value) && value.StartsWith(type + ":") ? value.Substring(type.Length + 1) : null;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string v = Get(key, "int");
            return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture);
        }

        public static float GetFloat(string key, float defaultValue = 0)
        {
            string v = Get(key, "float");
            return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture);
        }

        public static void SetInt(string key, int value) { Set(key, "int:" + value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, "float:" + value.ToString("R", CultureInfo.InvariantCulture)); }

        public static void DeleteAll()
        {
            if (File.Exists(path))
                File.Delete(path);
        }
    }

    public static class Resources
    {
        /// <summary>What the host registered under the path, or null.</summary>
        public static Object Load(string path)
        {
            Object asset;
            return Host.resources.TryGetValue(path, out asset) ? asset : null;
        }

        public static T Load<T>(string path) where T : Object { return Load(path) as T; }
    }

    /// <summary>A blank image with a name.</summary>
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    /// <summary>A silent clip with a name.</summary>
    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    /// <summary>Prints the clip's name when it plays and is not muted.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public bool loop;
        public void Play() { Sound(clip); }

        /// <summary>Nothing is heard, so there is nothing to stop.</summary>
        public void Stop() { }
        public void PlayOneShot(AudioClip oneShot) { Sound(oneShot); }

        void Sound(AudioClip c)
        {
            if (c != null && !mute)
                Console.WriteLine("[sound] " + c.name);
        }
    }

    public class Collider : Component
    {
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    /// <summary>Nothing is drawn, so no animation plays.</summary>
    public class Animator : Behaviour
    {
        public void SetTrigger(string name) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        /// <summary>The load happens at the end of the frame.</summary>
        public static void LoadScene(string sceneName) { Host.RequestScene(sceneName); }

        public static void LoadScene(int sceneBuildIndex) { Host.RequestScene(Host.sceneNames[sceneBuildIndex]); }

        public static Scene GetActiveScene()
        {
            return new Scene { name = Host.activeScene, buildIndex = Host.sceneNames.IndexOf(Host.activeScene) };
        }
    }
}

namespace UnityEngine.AI
{
    /// <summary>Walks its transform straight toward the destination, with no mesh to go round.</summary>
    public class NavMeshAgent : MonoBehaviour
    {
        public float speed = 3.5f;
        Vector3 destination;
        bool moving;

        public void SetDestination(Vector3 target)
        {
            destination = target;
            moving = true;
        }

        public void Resume() { moving = true; }

        void Update()
        {
            if (!moving)
                return;
            Vector3 toGo = destination - transform.position;
            float step = speed * Time.deltaTime;
            transform.position = toGo.magnitude <= step ? destination : transform.position + toGo.normalized * step;
        }
    }
}
