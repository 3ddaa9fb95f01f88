// Stand-in for the Unity engine: camera, sound, animation, rendering and particles hold what the scripts set,
// with the player preferences, the console, level loading and the screen.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        /// <summary>A pin-hole projection: pixels from the bottom left, z the depth in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float focal = Screen.height / 2f / (float)Math.Tan(fieldOfView * Mathf.PI / 360f);
            return new Vector3(Screen.width / 2f + local.x * focal / local.z, Screen.height / 2f + local.y * focal / local.z, local.z);
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    /// <summary>Holds the parameters that scripts set; no animation is played.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> integers = new Dictionary<string, int>();

        public void SetInteger(string name, int value) { integers[name] = value; }

        public int GetInteger(string name)
        {
            int value;
            integers.TryGetValue(name, out value);
            return value;
        }

        public void SetTrigger(string name)
        {
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] materials = new Material[0];
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Shader : Object
    {
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Shader shader;

        public Material(Shader shader) { this.shader = shader; }
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public static class RenderSettings
    {
        public static Material skybox;
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class ParticleSystem : Component
    {
    }

    public class ParticleEmitter : Component
    {
        public bool emit = true;
    }

    /// <summary>With autodestruct set, removes its object once its emitter has stopped.</summary>
    public class ParticleAnimator : Component
    {
        public bool autodestruct;

        void Update()
        {
            ParticleEmitter emitter = GetComponent<ParticleEmitter>();
            if (autodestruct && (emitter == null || !emitter.emit))
            {
                Destroy(gameObject);
            }
        }
    }

    /// <summary>The editor's drawing, written to the console.</summary>
    public static class Gizmos
    {
        public static Color color;

        public static void DrawLine(Vector3 from, Vector3 to) { Debug.Log("Gizmos line " + from + " to " + to); }
        public static void DrawWireSphere(Vector3 center, float radius) { Debug.Log("Gizmos sphere " + center + " radius " + radius); }
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            return values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine(message); }
    }

    /// <summary>There are no scenes to load: a level load destroys every object not kept, and records the level's name (an index stands for its own name).</summary>
    public static class Application
    {
        public static string loadedLevelName;

        public static void LoadLevel(int index) { LoadLevel(index.ToString()); }

        public static void LoadLevel(string name)
        {
            foreach (GameObject gameObject in Engine.objects.Where(o => o.transform.parent == null && !o.keptOnLoad).ToList())
            {
                Object.Destroy(gameObject);
            }
            loadedLevelName = name;
        }
    }

    public static class Screen
    {
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public float fillAmount = 1f;
        public Color color = Color.white;
    }
}
