// Stand-in for the Unity engine (not the real engine): Resources.Load builds the object tree that the
// project ships as Resources/<path>.json beside the program. The tree is a prefab: not in the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        /// <summary>
        /// Each call parses the file and builds a new tree, so two loads of the same path give two
        /// distinct objects, whereas Unity returns the same loaded asset.
        /// </summary>
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            if (!File.Exists(file)) return null;
            using (var doc = JsonDocument.Parse(File.ReadAllText(file)))
            {
                var refs = new List<Action<GameObject>>();
                GameObject root = Build(doc.RootElement, null, refs);
                foreach (var r in refs) r(root);
                return root;
            }
        }

        static GameObject Build(JsonElement e, Transform parent, List<Action<GameObject>> refs)
        {
            var g = new GameObject(e.GetProperty("name").GetString(), false);
            if (e.TryGetProperty("tag", out var tag)) g.tag = tag.GetString();
            if (e.TryGetProperty("active", out var act)) g.activeSelfValue = act.GetBoolean();
            var t = g.transform;
            if (parent != null) { t.parentRef = parent; parent.children.Add(t); }
            if (e.TryGetProperty("position", out var p)) t.localPosition = Vec(p);
            if (e.TryGetProperty("euler", out var r)) t.localRotation = Quaternion.Euler(Vec(r));
            if (e.TryGetProperty("scale", out var s)) t.localScale = Vec(s);
            if (e.TryGetProperty("components", out var comps))
                foreach (var ce in comps.EnumerateArray())
                {
                    Type type = FindType(ce.GetProperty("type").GetString());
                    var c = (Component)Activator.CreateInstance(type, true);
                    c.gameObjectRef = g;
                    g.components.Add(c);
                    foreach (var prop in ce.EnumerateObject())
                        if (prop.Name != "type") Set(c, prop.Name, prop.Value, refs);
                }
            if (e.TryGetProperty("children", out var kids))
                foreach (var k in kids.EnumerateArray()) Build(k, t, refs);
            return g;
        }

        static Type FindType(string n)
        {
            foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
                foreach (var ty in SafeTypes(a))
                    if ((ty.Name == n || ty.FullName == n) && typeof(Component).IsAssignableFrom(ty)) return ty;
            throw new InvalidOperationException("Resources: no component type " + n);
        }
        static IEnumerable<Type> SafeTypes(Assembly a)
        {
            try { return a.GetTypes(); } catch (ReflectionTypeLoadException ex) { return ex.Types.Where(x => x != null); }
        }

        static Vector3 Vec(JsonElement e)
        {
            var v = e.EnumerateArray().Select(x => x.GetSingle()).ToArray();
            return new Vector3(v[0], v[1], v.Length > 2 ? v[2] : 0);
        }

        static void Set(Component c, string member, JsonElement v, List<Action<GameObject>> refs)
        {
            const BindingFlags fl = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            var f = c.GetType().GetField(member, fl);
            var pr = f == null ? c.GetType().GetProperty(member, fl) : null;
            if (f == null && pr == null) throw new InvalidOperationException("Resources: no member " + member + " on " + c.GetType().Name);
            Type type = f != null ? f.FieldType : pr.PropertyType;
            Action<object> assign = x => { if (f != null) f.SetValue(c, x); else pr.SetValue(c, x); };
            if (v.ValueKind == JsonValueKind.String && v.GetString().StartsWith("@") && IsRef(type))
            {
                string path = v.GetString().Substring(1);
                refs.Add(root => assign(Resolve(root, path, type)));
                return;
            }
            assign(Convert(v, type));
        }

        static bool IsRef(Type t) { return typeof(GameObject).IsAssignableFrom(t) || typeof(Component).IsAssignableFrom(t); }

        static object Resolve(GameObject root, string path, Type type)
        {
            Transform t = path == "" ? root.transform : root.transform.Find(path);
            if (t == null) throw new InvalidOperationException("Resources: no child " + path);
            return type == typeof(GameObject) ? (object)t.gameObject : t.gameObject.GetComponent(type);
        }

        static object Convert(JsonElement v, Type type)
        {
            if (type == typeof(bool)) return v.GetBoolean();
            if (type == typeof(int)) return v.GetInt32();
            if (type == typeof(float)) return v.GetSingle();
            if (type == typeof(double)) return v.GetDouble();
            if (type == typeof(string)) return v.GetString();
            if (type == typeof(Vector3)) return Vec(v);
            if (type == typeof(Vector2)) return (Vector2)Vec(v);
            if (type == typeof(Quaternion)) return Quaternion.Euler(Vec(v));
            if (type == typeof(Rect)) { var a = v.EnumerateArray().Select(x => x.GetSingle()).ToArray(); return new Rect(a[0], a[1], a[2], a[3]); }
            if (type.IsEnum) return Enum.Parse(type, v.GetString());
            if (typeof(Object).IsAssignableFrom(type) && v.ValueKind == JsonValueKind.String)
            {
                // Art is blank: a texture, sprite or material is only its name.
                var o = (Object)Activator.CreateInstance(type, true);
                o.name = v.GetString();
                return o;
            }
            if (type.IsArray)
            {
                var el = type.GetElementType();
                var items = v.EnumerateArray().Select(x => Convert(x, el)).ToArray();
                var arr = Array.CreateInstance(el, items.Length);
                for (int i = 0; i < items.Length; i++) arr.SetValue(items[i], i);
                return arr;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var el = type.GetGenericArguments()[0];
                var list = (IList)Activator.CreateInstance(type);
                foreach (var x in v.EnumerateArray()) list.Add(Convert(x, el));
                return list;
            }
            throw new InvalidOperationException("Resources: cannot set a " + type.Name);
        }
    }
}
