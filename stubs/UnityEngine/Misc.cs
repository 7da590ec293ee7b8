// Stand-in for the rest of UnityEngine that the game calls: Debug, Application, Time, Screen, Camera, audio, WWW, waits, scenes (Unity is not available here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void Log(object message, Object context) => Console.WriteLine(message);

        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);

        public static void LogError(object message) => Console.WriteLine("Error: " + message);

        public static void LogException(Exception e) => Console.WriteLine(e);
    }

    public static class Application
    {
        /// <summary>
        /// Stored but ignored in this stub: every frame advances 1/60 s whatever it holds, while
        /// Unity paces its frames by it.
        /// </summary>
        public static int targetFrameRate { get; set; }

        public static string persistentDataPath
        {
            get
            {
                var env = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                var p = Path.GetFullPath(string.IsNullOrEmpty(env) ? "./save" : env);
                Directory.CreateDirectory(p);
                return p;
            }
        }

        // Ends the loop after calling OnApplicationQuit on the live behaviours.
        public static void Quit()
        {
            if (EngineLoop.Quit)
                return;
            foreach (var b in EngineLoop.behaviours.ToArray())
            {
                if (b.on)
                    EngineLoop.Call(b, "OnApplicationQuit");
            }
            EngineLoop.Quit = true;
        }

        public static void OpenURL(string url) => Console.WriteLine("[OpenURL] " + url);
    }

    // A frame is 1/60 s; timeScale scales game time only.
    public static class Time
    {
        internal static double now;
        internal static double real;
        internal static int frame;

        public static float timeScale { get; set; } = 1;

        public static float deltaTime { get; internal set; }

        public static float unscaledDeltaTime { get; internal set; }

        public static float time => (float)now;

        public static float realtimeSinceStartup => (float)real;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 here, unlike Unity, which reports the current window size.
        /// </summary>
        public static int width => 1280;

        public static int height => 720;
    }

    // World units are screen pixels; the camera's x, y is the screen centre.
    public class Camera : Behaviour
    {
        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            var c = transform.position;
            return new Vector3(world.x - c.x + Screen.width / 2, world.y - c.y + Screen.height / 2, world.z);
        }
    }

    public class SpriteRenderer : Component
    {
        public int sortingOrder;
        public Sprite sprite;
    }

    public class BoxCollider : Component
    {
        public Vector3 size;
    }

    public class Material : Object
    {
        Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetFloat(string name, float value) => floats[name] = value;

        public float GetFloat(string name) => floats.TryGetValue(name, out var v) ? v : 0;
    }

    // Prints what it plays.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;

        public bool isPlaying { get; private set; }

        void Say(string what, bool playing)
        {
            if (clip)
                Console.WriteLine("[Audio] " + what + " " + clip.name + (playing && loop ? " (loop)" : ""));
            isPlaying = playing && clip;
        }

        public void Play() => Say("play", true);

        public void Stop() => Say("stop", false);

        public void Pause() => Say("pause", false);

        public void UnPause() => Say("unpause", true);

        /// <summary>
        /// Prints only, leaving isPlaying unchanged and throwing on a null clip; Unity sets
        /// isPlaying true while the one-shot sounds and logs an error for a null clip.
        /// </summary>
        public void PlayOneShot(AudioClip c) => Console.WriteLine("[Audio] play once " + c.name);
    }

    // A real HTTP GET; the loop waits for it (at most 10 s) when a coroutine yields it.
    public class WWW
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task task;

        public WWW(string url)
        {
            task = Get(url);
        }

        public string text { get; private set; } = "";

        public string error { get; private set; }

        public bool isDone => task.IsCompleted;

        async Task Get(string url)
        {
            try
            {
                text = await http.GetStringAsync(url);
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        internal bool Done() => task.Wait(TimeSpan.FromSeconds(10));
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForSecondsRealtime
    {
        internal float seconds;

        public WaitForSecondsRealtime(float seconds)
        {
            this.seconds = seconds;
        }
    }

    // A running coroutine: its stack of nested enumerators and what it waits for.
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal double until;
        internal int frame;
        internal bool done;
    }

    public class AsyncOperation
    {
        internal string scene;

        public bool allowSceneActivation { get; set; } = true;

        public bool isDone { get; internal set; }

        /// <summary>
        /// Reads 0.9 from the moment the load is asked for; Unity's progress climbs from 0 toward
        /// 0.9 as the scene loads and holds at 0.9 while activation is held back.
        /// </summary>
        public float progress => isDone ? 1 : 0.9f;
    }
}

namespace UnityEngine.SceneManagement
{
    // Records the scene name; scenes hold nothing here.
    public static class SceneManager
    {
        internal static List<AsyncOperation> pending = new List<AsyncOperation>();

        // The scene last activated.
        public static string sceneName { get; internal set; }

        public static AsyncOperation LoadSceneAsync(string name)
        {
            Console.WriteLine("[Scene] load " + name);
            var op = new AsyncOperation { scene = name };
            pending.Add(op);
            return op;
        }

        // Run at the start of each frame: activates the loads that are allowed to.
        internal static void Activate()
        {
            foreach (var op in pending.ToArray())
            {
                if (op.allowSceneActivation)
                {
                    op.isDone = true;
                    sceneName = op.scene;
                    pending.Remove(op);
                }
            }
        }
    }
}
