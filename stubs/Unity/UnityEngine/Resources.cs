// Stand-in for Unity's Resources and assets. Load<GameObject>(path) gives a blank prefab: an object
// named after the path's last part carrying the MonoBehaviour of that name, whose serialized engine
// fields are filled with blank placeholders (children named after the fields; arrays and lists get
// PlaceholderCount). The prefab's layout, Resources/Layout/<name>.txt when the client ships one,
// sets array sizes ("field = 4") and adds the named children a page looks up, with their components
// ("mTapBar*/Text : Text", * standing for an element's index). Load<TextAsset> reads the client's
// Resources folder beside the program. Art is a blank placeholder with a name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Sprite : Object
    {
        internal Sprite(string name) { this.name = name; }
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public byte[] bytes { get; }

        internal TextAsset(string name, byte[] bytes)
        {
            this.name = name;
            this.bytes = bytes;
            text = System.Text.Encoding.UTF8.GetString(bytes);
        }
    }

    public static class Resources
    {
        /// <summary>Placeholders for arrays and lists of engine objects in a blank prefab.</summary>
        public const int PlaceholderCount = 8;
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static readonly Dictionary<string, Type> behaviours = new Dictionary<string, Type>();

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static Object Load(string path, Type type)
        {
            string key = type.Name + ":" + path;
            if (cache.TryGetValue(key, out Object found) && found != null)
                return found;
            string name = path.Substring(path.LastIndexOf('/') + 1);
            Object asset;
            if (type == typeof(GameObject))
                asset = Blank(name, FindBehaviour(name), 0);
            else if (type == typeof(TextAsset))
            {
                // Reads loose files from a Resources folder beside the program, whereas Unity
                // loads assets packed into the build.
                string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
                string file = Directory.Exists(dir) ? Directory.GetFiles(dir, name + ".*").FirstOrDefault() : null;
                asset = file == null ? null : new TextAsset(name, File.ReadAllBytes(file));
            }
            else
                asset = Placeholder(type, name, null, 0);
            cache[key] = asset;
            return asset;
        }

        static Type FindBehaviour(string name)
        {
            if (!behaviours.TryGetValue(name, out Type t))
            {
                t = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic)
                    .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null).ToArray(); } })
                    .FirstOrDefault(x => x.Name == name && typeof(MonoBehaviour).IsAssignableFrom(x) && !x.IsAbstract && !x.IsGenericTypeDefinition);
                behaviours[name] = t;
            }
            return t;
        }

        static GameObject Blank(string name, Type behaviour, int depth)
        {
            var go = new GameObject(name) { isPrefab = depth == 0 };
            Build(go, behaviour, name, depth);
            return go;
        }

        /// <summary>Adds the behaviour with its placeholders, then the layout's children.</summary>
        static Component Build(GameObject go, Type behaviour, string layoutName, int depth)
        {
            string[] layout = (Load<TextAsset>("Layout/" + layoutName)?.text ?? string.Empty)
                .Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#")).ToArray();
            var counts = layout.Where(l => l.Contains('=')).ToDictionary(l => l.Split('=')[0].Trim(), l => l.Split('=')[1].Trim());
            Component c = behaviour == null ? null : go.AddComponentRaw(behaviour);
            if (c != null)
                Fill(c, go, depth, counts);
            foreach (string line in layout.Where(l => !l.Contains('=')))
            {
                string[] parts = line.Split(':');
                foreach (Transform t in Expand(go.transform, parts[0].Trim().Split('/'), 0))
                    foreach (string typeName in parts.Length > 1 ? parts[1].Split(',') : new string[0])
                    {
                        Type type = FindType(typeName.Trim());
                        if (t.gameObject.GetComponent(type) != null)
                            continue;
                        if (typeof(MonoBehaviour).IsAssignableFrom(type))
                            Build(t.gameObject, type, type.Name, depth + 1);
                        else
                            t.gameObject.AddComponentRaw(type);
                    }
            }
            return c;
        }

        /// <summary>Names of a field's placeholders: "field = 4" gives field0..field3, "field = a b"
        /// gives a and b; "Seat0/Head" places the element (or a single field's placeholder) under a
        /// child Seat0.</summary>
        static string[] ElementNames(FieldInfo f, Dictionary<string, string> counts)
        {
            if (!counts.TryGetValue(f.Name, out string spec))
                spec = PlaceholderCount.ToString();
            return int.TryParse(spec, out int n) ? Enumerable.Range(0, n).Select(i => f.Name + i).ToArray()
                : spec.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        }

        static IEnumerable<Transform> Expand(Transform at, string[] path, int index)
        {
            if (index == path.Length)
                return new[] { at };
            string part = path[index];
            var children = part.Contains('*')
                ? at.children.Where(c => System.Text.RegularExpressions.Regex.IsMatch(c.name, "^" + part.Replace("*", "\\d+") + "$")).ToList()
                : new List<Transform> { at.Find(part) ?? NewChild(at, part) };
            return children.SelectMany(c => Expand(c, path, index + 1)).ToList();
        }

        static Transform NewChild(Transform parent, string name)
        {
            var child = new GameObject(name);
            child.transform.SetParentRaw(parent);
            return child.transform;
        }

        static Type FindType(string name)
        {
            return AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic)
                .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null).ToArray(); } })
                .First(x => x.Name == name && typeof(Component).IsAssignableFrom(x));
        }

        static bool IsPlaceholderType(Type t)
        {
            return typeof(Object).IsAssignableFrom(t) && t != typeof(Object) && !t.IsAbstract
                && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component);
        }

        static void Fill(Component c, GameObject go, int depth, Dictionary<string, string> counts)
        {
            for (Type t = c.GetType(); t.Assembly != typeof(Object).Assembly; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!Cloner.IsSerialized(f))
                        continue;
                    Type ft = f.FieldType;
                    object value = f.GetValue(c);
                    if (IsPlaceholderType(ft) && value == null)
                        f.SetValue(c, Placeholder(ft, counts.TryGetValue(f.Name, out string path) ? path : f.Name, go, depth));
                    else if (ft.IsArray && IsPlaceholderType(ft.GetElementType()))
                    {
                        string[] names = ElementNames(f, counts);
                        var arr = value as Array ?? Array.CreateInstance(ft.GetElementType(), names.Length);
                        for (int i = 0; i < arr.Length; i++)
                            if (arr.GetValue(i) == null)
                                arr.SetValue(Placeholder(ft.GetElementType(), i < names.Length ? names[i] : f.Name + i, go, depth), i);
                        f.SetValue(c, arr);
                    }
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) && IsPlaceholderType(ft.GetGenericArguments()[0]))
                    {
                        var list = (IList)(value ?? Activator.CreateInstance(ft));
                        if (list.Count == 0)
                            foreach (string element in ElementNames(f, counts))
                                list.Add(Placeholder(ft.GetGenericArguments()[0], element, go, depth));
                        f.SetValue(c, list);
                    }
                }
            }
        }

        static Object Placeholder(Type type, string name, GameObject parent, int depth)
        {
            if (!typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject))
            {
                var ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(string) }, null);
                return ctor == null ? null : (Object)ctor.Invoke(new object[] { name });
            }
            if (parent == null || depth >= 3)
                return null;
            Transform under = parent.transform;
            foreach (string dir in name.Split('/').SkipLast(1))
                under = under.Find(dir) ?? NewChild(under, dir);
            string leaf = name.Substring(name.LastIndexOf('/') + 1);
            GameObject child = under.Find(leaf)?.gameObject ?? NewChild(under, leaf).gameObject;
            if (type == typeof(GameObject))
                return child;
            if (typeof(Transform).IsAssignableFrom(type))
                return child.transform;
            if (child.GetComponent(type) != null)
                return child.GetComponent(type);
            return typeof(MonoBehaviour).IsAssignableFrom(type) ? Build(child, type, type.Name, depth + 1) : child.AddComponentRaw(type);
        }
    }
}
