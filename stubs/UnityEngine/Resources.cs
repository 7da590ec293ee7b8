// Stand-in for UnityEngine's Resources and its assets, reading the project's Resources folder; views are parsed from indented text (Unity is not available here).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Resources
    {
        internal static Dictionary<string, GameObject> views = new Dictionary<string, GameObject>();
        static Dictionary<string, Type> types = new Dictionary<string, Type>();
        static string Dir => Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path)
        {
            var f = Path.Combine(Dir, path);
            // Views come from .prefab files in the indented text format that Parse reads, not from
            // Unity's serialised prefab format.
            if (File.Exists(f + ".prefab"))
            {
                if (!views.TryGetValue(path, out var g) || !g)
                    views[path] = g = Parse(File.ReadAllLines(f + ".prefab"));
                return g;
            }
            var ext = new[] { ".json", ".xml", ".txt", ".wav", ".png" }.FirstOrDefault(e => File.Exists(f + e));
            var name = Path.GetFileName(path);
            switch (ext)
            {
                case null:
                    return null;
                case ".wav":
                    // The clip carries only its name and no audio is read, unlike Unity's
                    // AudioClip, which is built from the file's sound.
                    return new AudioClip { name = name };
                case ".png":
                    // Only a name again: the image is not read, whereas Unity's Sprite carries its
                    // texture.
                    return new Sprite { name = name };
                default:
                    return new TextAsset { name = name, text = File.ReadAllText(f + ext) };
            }
        }

        public static Object Load(string path, Type type)
        {
            var o = Load(path);
            if (o is GameObject g && typeof(Component).IsAssignableFrom(type))
                return g.GetComponent(type);
            return type.IsInstanceOfType(o) ? o : null;
        }

        public static T[] LoadAll<T>(string folder) where T : Object
        {
            var d = Path.Combine(Dir, folder);
            if (!Directory.Exists(d))
                return new T[0];
            // Only .png files directly in the folder count, each as a name-only Sprite in ordinal
            // name order, so a T that Sprite does not derive from gives an empty array; Unity's
            // LoadAll returns every asset of type T there.
            return Directory.GetFiles(d, "*.png").OrderBy(p => p, StringComparer.Ordinal)
                .Select(p => new Sprite { name = Path.GetFileNameWithoutExtension(p) }).OfType<T>().ToArray();
        }

        // One node a line, two spaces a level: [-]name [: Comp, Comp(field=value; field=value)].
        static GameObject Parse(string[] lines)
        {
            var path = new List<GameObject>();
            var sets = new List<(Component c, string f, string v)>();
            foreach (var line in lines.Where(l => l.Trim() != ""))
            {
                int depth = (line.Length - line.TrimStart().Length) / 2;
                var s = line.Trim();
                int k = s.IndexOf(':');
                var name = (k < 0 ? s : s.Substring(0, k)).Trim();
                var g = new GameObject(name.TrimStart('-'), false) { active = !name.StartsWith("-") };
                path.RemoveRange(depth, path.Count - depth);
                if (depth > 0)
                    g.transform.SetParent(path[depth - 1].transform);
                path.Add(g);
                foreach (var part in Split(k < 0 ? "" : s.Substring(k + 1)).Where(x => x != ""))
                {
                    int p = part.IndexOf('(');
                    var typeName = (p < 0 ? part : part.Substring(0, p)).Trim();
                    var type = FindType(typeName);
                    if (type == null)
                    {
                        Console.WriteLine("view: unknown component " + typeName);
                        continue;
                    }
                    var c = g.AddComponent(type);
                    if (p >= 0)
                    {
                        foreach (var kv in part.Substring(p + 1, part.LastIndexOf(')') - p - 1).Split(';'))
                        {
                            int e = kv.IndexOf('=');
                            if (e > 0)
                                sets.Add((c, kv.Substring(0, e).Trim(), kv.Substring(e + 1).Trim()));
                        }
                    }
                }
            }
            foreach (var (c, f, v) in sets)
            {
                try
                {
                    Set(c, f, v, path[0]);
                }
                catch (Exception e)
                {
                    Console.WriteLine("view: cannot set " + c.GetType().Name + "." + f + "=" + v + ": " + e.Message);
                }
            }
            return path[0];
        }

        // Splits at the commas outside parentheses.
        static IEnumerable<string> Split(string s)
        {
            int depth = 0, from = 0;
            for (int i = 0; i <= s.Length; i++)
            {
                char ch = i < s.Length ? s[i] : ',';
                depth += ch == '(' ? 1 : ch == ')' ? -1 : 0;
                if (ch == ',' && depth == 0)
                {
                    yield return s.Substring(from, i - from).Trim();
                    from = i + 1;
                }
            }
        }

        // An object or component takes a path from the view's root ("" or "." is the root); others a number, true/false or text.
        static void Set(Component c, string f, string v, GameObject root)
        {
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            FieldInfo fi = null;
            for (var t = c.GetType(); fi == null && t != null; t = t.BaseType)
                fi = t.GetField(f, all | BindingFlags.DeclaredOnly);
            var pi = fi == null ? c.GetType().GetProperty(f, all) : null;
            var ft = fi?.FieldType ?? pi.PropertyType;
            object val;
            if (typeof(Object).IsAssignableFrom(ft))
            {
                var g = v == "" || v == "." ? root : root.transform.Find(v).gameObject;
                val = ft == typeof(GameObject) ? g : g.GetComponent(ft);
            }
            else
            {
                val = ft.IsEnum ? Enum.Parse(ft, v) : Convert.ChangeType(v, ft, CultureInfo.InvariantCulture);
            }
            if (fi != null)
            {
                fi.SetValue(c, val);
            }
            else
            {
                pi.SetValue(c, val);
            }
        }

        // By simple name in the loaded assemblies (global namespace or UnityEngine); the Game assembly is loaded if needed.
        static Type FindType(string name)
        {
            if (types.TryGetValue(name, out var type))
                return type;
            for (int pass = 0; pass < 2 && type == null; pass++)
            {
                if (pass == 1)
                {
                    try
                    {
                        Assembly.Load("Game");
                    }
                    catch (Exception)
                    {
                    }
                }
                foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
                {
                    type ??= new[] { a.GetType(name), a.GetType("UnityEngine." + name) }
                        .FirstOrDefault(t => t != null && typeof(Component).IsAssignableFrom(t));
                }
            }
            return types[name] = type;
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }
}
