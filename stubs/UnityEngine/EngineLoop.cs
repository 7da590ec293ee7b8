// Stand-in for Unity's player loop and input device: frames, lifecycle calls, coroutines and the text commands of the start and the tests (Unity is not available here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineLoop
    {
        // Awoken behaviours, in the order they woke.
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static List<Coroutine> routines = new List<Coroutine>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static bool Quit { get; internal set; }

        // Empty world: all objects gone, time 0, timeScale 1, not quitting.
        public static void Reset()
        {
            foreach (var g in GameObject.roots.ToArray())
                Object.Destroy(g);
            GameObject.roots.Clear();
            Resources.views.Clear();
            behaviours.Clear();
            routines.Clear();
            SceneManager.pending.Clear();
            SceneManager.sceneName = null;
            Time.now = Time.real = 0;
            Time.frame = 0;
            Time.timeScale = 1;
            Time.deltaTime = Time.unscaledDeltaTime = 0;
            Random.rng = new System.Random(1);
            Quit = false;
        }

        // Start for new behaviours, Update, coroutines, LateUpdate.
        public static void RunFrame()
        {
            if (Quit)
                return;
            Time.frame++;
            Time.unscaledDeltaTime = 1 / 60f;
            Time.deltaTime = Time.timeScale / 60;
            Time.now += Time.deltaTime;
            Time.real += 1.0 / 60;
            SceneManager.Activate();
            Phase("Start");
            Phase("Update");
            foreach (var r in routines.ToArray())
            {
                if (routines.Contains(r) && (!r.owner || !r.owner.gameObject.activeInHierarchy || r.frame < Time.frame && Ready(r) && !Step(r)))
                    routines.Remove(r);
            }
            Phase("LateUpdate");
        }

        // Start once for the behaviours that have not started, the other methods for those that have.
        static void Phase(string method)
        {
            foreach (var b in behaviours.ToArray())
            {
                if (b.on && b.started != (method == "Start"))
                {
                    b.started = true;
                    Call(b, method);
                }
            }
        }

        public static void Wait(float seconds)
        {
            for (int i = (int)Math.Round(seconds * 60); i > 0 && !Quit; i--)
                RunFrame();
        }

        // One command of the start, then one frame; false once the loop must end.
        public static bool Command(string line)
        {
            line = line.Trim();
            int sp = line.IndexOf(' ');
            var cmd = sp < 0 ? line : line.Substring(0, sp);
            var arg = sp < 0 ? "" : line.Substring(sp + 1).Trim();
            int last = arg.LastIndexOf(' ');
            float n = 0;
            if (cmd == "")
                return !Quit;
            if (cmd == "quit")
            {
                Application.Quit();
                return false;
            }
            if (cmd == "wait" && float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out n))
            {
                Wait(n);
            }
            else if (cmd == "show")
            {
                Console.Write(Show());
            }
            else if (cmd == "click")
            {
                Target(arg)?.SendMessage("OnClick");
            }
            else if (cmd == "type")
            {
                // The path may hold spaces: the longest start of the line that names an active object is the path.
                int i = arg.Length;
                while (i > 0 && !Find(arg.Substring(0, i)))
                    i = arg.LastIndexOf(' ', i - 1);
                var g = Target(i > 0 ? arg.Substring(0, i) : arg);
                var label = g ? g.GetComponent<UILabel>() : null;
                if (label)
                    label.text = arg.Substring(i).Trim();
            }
            else if (cmd == "drag" && last > 0 && float.TryParse(arg.Substring(last + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out n))
            {
                var g = Target(arg.Substring(0, last));
                if (g)
                {
                    var d = new Vector2(n, 0);
                    g.SendMessage("OnDrag", d);
                    g.SendMessage("OnDragEnd");
                    var sv = g.GetComponentInParent<UIScrollView>();
                    if (sv && sv.gameObject != g)
                    {
                        Call(sv, "OnDrag", d);
                        Call(sv, "OnDragEnd");
                    }
                }
            }
            else
            {
                Console.WriteLine("unknown command: " + line);
            }
            RunFrame();
            return !Quit;
        }

        static GameObject Find(string path)
        {
            var root = GameObject.Find("UI_Root");
            var t = root ? root.transform.Find(path) : null;
            return t && t.gameObject.activeInHierarchy ? t.gameObject : GameObject.Find(path);
        }

        // UI_Root.transform.Find(path) if active, else the first active object of that name.
        static GameObject Target(string path)
        {
            var g = Find(path);
            if (!g)
                Console.WriteLine("no active object: " + path);
            return g;
        }

        // The active UI under UI_Root: names, label texts, sprite names, slider and toggle values.
        public static string Show()
        {
            var sb = new StringBuilder();
            var root = GameObject.Find("UI_Root");
            if (root)
                Show(root.transform, 0, sb);
            return sb.ToString();
        }

        static void Show(Transform t, int depth, StringBuilder sb)
        {
            if (!t.gameObject.activeSelf)
                return;
            sb.Append(' ', depth * 2).Append(t.name);
            foreach (var c in t.gameObject.comps)
            {
                sb.Append(c switch
                {
                    UILabel l => " \"" + l.text + "\"",
                    UISprite s => " [" + s.spriteName + "]",
                    UI2DSprite s => " [" + (s.sprite2D ? s.sprite2D.name : "") + "]",
                    UISlider s => " slider=" + s.value.ToString("F2", CultureInfo.InvariantCulture),
                    UIToggle s => " toggle=" + s.value,
                    _ => ""
                });
            }
            sb.Append('\n');
            foreach (Transform c in t)
                Show(c, depth + 1, sb);
        }

        // Calls a method found by name (public or private, also in base classes; no argument or one).
        // An exception is printed, as Unity's console does, and the game goes on.
        internal static object Call(Component c, string name, object arg = null)
        {
            var key = (c.GetType(), name);
            if (!methods.TryGetValue(key, out var mi))
            {
                for (var t = c.GetType(); mi == null && t != null; t = t.BaseType)
                {
                    mi = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length < 2);
                }
                methods[key] = mi;
            }
            if (mi == null)
                return null;
            try
            {
                var r = mi.Invoke(c, mi.GetParameters().Length == 0 ? null : new[] { arg });
                // Any method called here that returns an IEnumerator becomes a coroutine, Update
                // and Awake included, unlike Unity, which runs Start or event methods as
                // coroutines but not Update.
                if (r is IEnumerator e && c is MonoBehaviour m)
                    StartRoutine(m, e);
                return r;
            }
            catch (Exception e)
            {
                Console.WriteLine((e as TargetInvocationException)?.InnerException ?? e);
                return null;
            }
        }

        // Brings the lifecycle of the object and its hierarchy up to date: Awake, OnEnable, OnDisable.
        internal static void Refresh(GameObject g) => Refresh(g, g.InScene && g.activeInHierarchy);

        static void Refresh(GameObject g, bool live)
        {
            foreach (var c in g.comps.ToArray())
                Wake(c, live);
            foreach (var t in g.transform.children.ToArray())
                Refresh(t.gameObject, live && t.gameObject.active);
        }

        internal static void Wake(Component c) => Wake(c, c.gameObject.InScene && c.gameObject.activeInHierarchy);

        static void Wake(Component c, bool live)
        {
            if (c.destroyed)
                return;
            if (live && !c.awake)
            {
                c.awake = true;
                if (c is MonoBehaviour m)
                    behaviours.Add(m);
                Call(c, "Awake");
                Wake(c);
                return;
            }
            if (c is Behaviour b && b.awake && b.on != (live && b.enabled))
            {
                b.on = !b.on;
                Call(b, b.on ? "OnEnable" : "OnDisable");
            }
            if (!live && c is MonoBehaviour)
                routines.RemoveAll(r => ReferenceEquals(r.owner, c));
        }

        internal static void Kill(GameObject g)
        {
            foreach (var c in g.comps.ToArray())
                Kill(c);
            foreach (var t in g.transform.children.ToArray())
                Kill(t.gameObject);
            g.destroyed = true;
        }

        internal static void Kill(Component c)
        {
            if (c.awake)
            {
                if (c is Behaviour b && b.on)
                {
                    b.on = false;
                    Call(b, "OnDisable");
                }
                Call(c, "OnDestroy");
            }
            c.destroyed = true;
            behaviours.Remove(c as MonoBehaviour);
            routines.RemoveAll(r => ReferenceEquals(r.owner, c));
        }

        // Runs at once up to the first yield.
        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator e)
        {
            var r = new Coroutine { owner = owner };
            r.stack.Push(e);
            if (Step(r))
                routines.Add(r);
            return r;
        }

        internal static void StopRoutines(MonoBehaviour owner) => routines.RemoveAll(r => ReferenceEquals(r.owner, owner));

        /// <summary>
        /// A yielded WWW holds up the whole frame until its request ends or 10 s pass, and is
        /// checked again next frame if it is still running; Unity polls it each frame without
        /// blocking.
        /// </summary>
        static bool Ready(Coroutine r) => r.wait switch
        {
            WaitForSeconds _ => Time.now >= r.until - 1e-6,
            WaitForSecondsRealtime _ => Time.real >= r.until - 1e-6,
            WWW w => w.Done(),
            AsyncOperation a => a.isDone,
            Coroutine c => c.done,
            _ => true
        };

        // Runs the routine to its next yield; false when it has ended or failed.
        static bool Step(Coroutine r)
        {
            while (r.stack.Count > 0)
            {
                var top = r.stack.Peek();
                try
                {
                    if (!top.MoveNext())
                    {
                        r.stack.Pop();
                        continue;
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                    break;
                }
                var w = top.Current;
                if (w is IEnumerator nested)
                {
                    r.stack.Push(nested);
                    continue;
                }
                r.wait = w;
                r.until = w is WaitForSeconds s ? Time.now + s.seconds : w is WaitForSecondsRealtime q ? Time.real + q.seconds : 0;
                r.frame = Time.frame;
                return true;
            }
            r.done = true;
            return false;
        }
    }
}
