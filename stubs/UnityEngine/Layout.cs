// Stand-in for UnityEngine (no Unity on this machine): Resources, read from the Resources folder beside the
// program, and the loader of the JSON layouts that stand for the game's prefabs and views (no scenes, no art).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>
    /// Loads resources from a Resources folder beside the program and builds game objects from JSON
    /// layouts instead of Unity prefabs. Load caches each result under its type name and path. A
    /// GameObject request is handed to Layout, which first makes every object and component, then
    /// binds the members by reflection. During binding, path strings resolve to objects, and
    /// "sprite:", "sound:" and "prefab:" strings resolve to loaded assets. Activation runs last,
    /// and only for builds that are not templates. Copy rebuilds one part of a layout, so
    /// references outside that part still point at the original objects.
    /// </summary>
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path) { return Load(path, typeof(Object)); }
        /// <summary>
        /// This stub returns null and unloads nothing, unlike Unity, which starts unloading unused
        /// assets and returns an AsyncOperation for that work.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return null; }

        /// <summary>GameObject: PATH.json as a prefab template; TextAsset: PATH.xml, .txt or .json; Sprite, AudioClip, Texture2D: a blank placeholder named PATH.</summary>
        private static Object Load(string path, Type type)
        {
            string key = type.Name + ":" + path;
            Object found;
            if (cache.TryGetValue(key, out found)) return found;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (type.IsAssignableFrom(typeof(GameObject)) && File.Exists(file + ".json"))
            {
                found = Layout.Load(path, file + ".json");
            }
            else if (type.IsAssignableFrom(typeof(TextAsset)))
            {
                foreach (string ext in new string[] { ".xml", ".txt", ".json" })
                {
                    if (File.Exists(file + ext)) { found = new TextAsset(File.ReadAllText(file + ext)); found.name = Path.GetFileName(path); break; }
                }
            }
            else if (type == typeof(Sprite) || type == typeof(AudioClip) || type == typeof(Texture2D))
            {
                // This stub reads no file for Sprite, AudioClip or Texture2D: it returns a blank
                // instance named after the path, even when no asset exists there. Unity instead
                // loads the imported asset's data, or returns null if there is none.
                found = (Object)Activator.CreateInstance(type);
                found.name = path;
            }
            if (found != null) cache[key] = found;
            return found;
        }
    }

    /// <summary>
    /// Builds game objects from a layout: { "name", "tag", "layer", "active", "position", "localPosition",
    /// "localScale", "localEulerAngles", "components": [ { "type", member: value… } ], "children": [ … ] }.
    /// </summary>
    internal static class Layout
    {
        /// <summary>One build: its file, the new root, and for a copy of a part, that part's path and the original layout root.</summary>
        private class Scope { public string file, basePath; public Transform root, origin; }

        private static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        internal static JsonElement Parse(string file)
        {
            JsonDocumentOptions options = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };
            return JsonDocument.Parse(File.ReadAllText(file), options).RootElement;
        }

        /// <summary>A fresh copy of the layout part that the object came from; references outside the part keep to the originals.</summary>
        internal static GameObject Copy(GameObject original, Transform parent)
        {
            Transform origin = original.transform;
            if (original.layoutPath != "") foreach (string part in original.layoutPath.Split('/')) origin = (object)origin == null ? null : origin.parent;
            return Build(original.layoutNode, new Scope { file = original.layoutFile, basePath = original.layoutPath, origin = origin }, false, parent, original.name + "(Clone)");
        }

        internal static GameObject Load(string path, string file)
        {
            return Build(Parse(file), new Scope { file = path + ".json", basePath = "" }, true, null, null);
        }

        /// <summary>Makes every object and component, binds the members, then (for the scene) runs the activation pass.</summary>
        private static GameObject Build(JsonElement node, Scope scope, bool template, Transform parent, string rename)
        {
            List<KeyValuePair<Component, JsonElement>> bindings = new List<KeyValuePair<Component, JsonElement>>();
            GameObject root = Make(node, scope, scope.basePath, !template, bindings, null);
            scope.root = root.transform;
            if (rename != null) root.name = rename;
            foreach (KeyValuePair<Component, JsonElement> b in bindings) Bind(b.Key, b.Value, scope);
            if (parent != null) root.transform.SetParent(parent, false);
            if (!template) root.Activate();
            return root;
        }

        private static GameObject Make(JsonElement node, Scope scope, string path, bool scene, List<KeyValuePair<Component, JsonElement>> bindings, Transform parent)
        {
            JsonElement v;
            GameObject go = new GameObject(node.TryGetProperty("name", out v) ? v.GetString() : "GameObject", scene);
            go.layoutNode = node;
            go.layoutFile = scope.file;
            go.layoutPath = path;
            if (parent != null) go.transform.SetParent(parent, false);
            if (node.TryGetProperty("tag", out v)) go.tag = v.GetString();
            if (node.TryGetProperty("layer", out v)) go.layer = v.ValueKind == JsonValueKind.Number ? v.GetInt32() : LayerMask.NameToLayer(v.GetString());
            if (node.TryGetProperty("position", out v)) go.transform.position = (Vector3)Convert(v, typeof(Vector3), scope);
            if (node.TryGetProperty("localPosition", out v)) go.transform.localPosition = (Vector3)Convert(v, typeof(Vector3), scope);
            if (node.TryGetProperty("localScale", out v)) go.transform.localScale = (Vector3)Convert(v, typeof(Vector3), scope);
            if (node.TryGetProperty("localEulerAngles", out v)) go.transform.localEulerAngles = (Vector3)Convert(v, typeof(Vector3), scope);
            if (node.TryGetProperty("components", out v))
            {
                foreach (JsonElement c in v.EnumerateArray())
                {
                    bindings.Add(new KeyValuePair<Component, JsonElement>(go.AddComponent(FindType(c.GetProperty("type").GetString(), scope.file)), c));
                }
            }
            if (node.TryGetProperty("children", out v))
            {
                foreach (JsonElement child in v.EnumerateArray())
                {
                    string name = child.TryGetProperty("name", out v) ? v.GetString() : "GameObject";
                    Make(child, scope, path == "" ? name : path + "/" + name, scene, bindings, go.transform);
                }
            }
            if (node.TryGetProperty("active", out v) && v.ValueKind == JsonValueKind.False) go.SetActive(false);
            return go;
        }

        /// <summary>A component class by Name or FullName: the game's assembly first, then every loaded one.</summary>
        private static Type FindType(string name, string file)
        {
            Type found;
            if (types.TryGetValue(name, out found)) return found;
            List<Assembly> assemblies = new List<Assembly> { typeof(Layout).Assembly };
            assemblies.AddRange(AppDomain.CurrentDomain.GetAssemblies());
            foreach (Assembly a in assemblies)
            {
                Type[] all;
                try { all = a.GetTypes(); }
                catch (ReflectionTypeLoadException) { continue; }
                found = Array.Find(all, t => (t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract);
                if (found != null) return types[name] = found;
            }
            throw new InvalidOperationException("Layout " + file + ": unknown component type " + name);
        }

        private static void Bind(Component c, JsonElement node, Scope scope)
        {
            foreach (JsonProperty p in node.EnumerateObject())
            {
                if (p.Name == "type") continue;
                FieldInfo field = null;
                PropertyInfo property = null;
                BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                for (Type t = c.GetType(); t != null && field == null && property == null; t = t.BaseType)
                {
                    field = t.GetField(p.Name, flags);
                    property = field == null ? t.GetProperty(p.Name, flags) : null;
                    if (property != null && !property.CanWrite && !typeof(UnityEvent).IsAssignableFrom(property.PropertyType)) property = null;
                }
                if (field == null && property == null) throw new InvalidOperationException("Layout " + scope.file + ": " + c.GetType().Name + " has no member " + p.Name);
                Type type = field != null ? field.FieldType : property.PropertyType;
                if (typeof(UnityEvent).IsAssignableFrom(type))
                {
                    UnityEvent e = (UnityEvent)(field != null ? field.GetValue(c) : property.GetValue(c));
                    foreach (JsonElement target in p.Value.EnumerateArray()) e.AddPersistentListener(c, target.GetString());
                    continue;
                }
                object value = Convert(p.Value, type, scope);
                if (field != null) field.SetValue(c, value);
                else property.SetValue(c, value);
            }
        }

        /// <summary>The object at a path from the layout's root: in the new copy when inside the copied part, else the original.</summary>
        private static Transform Find(string path, Scope scope)
        {
            string b = scope.basePath;
            if (path == b) return scope.root;
            if (b == "" || path.StartsWith(b + "/")) return scope.root.Find(path.Substring(b == "" ? 0 : b.Length + 1));
            if ((object)scope.origin == null) return null;
            return path == "" ? scope.origin : scope.origin.Find(path);
        }

        private static object Convert(JsonElement v, Type t, Scope scope)
        {
            if (v.ValueKind == JsonValueKind.Null) return null;
            if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
            {
                Type item = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(item));
                foreach (JsonElement e in v.EnumerateArray()) list.Add(Convert(e, item, scope));
                if (!t.IsArray) return list;
                Array array = Array.CreateInstance(item, list.Count);
                list.CopyTo(array, 0);
                return array;
            }
            if (v.ValueKind == JsonValueKind.String)
            {
                string s = v.GetString();
                Object asset = null;
                if (s.StartsWith("sprite:")) asset = Resources.Load<Sprite>(s.Substring(7));
                else if (s.StartsWith("sound:")) asset = Resources.Load<AudioClip>(s.Substring(6));
                else if (s.StartsWith("prefab:")) asset = Resources.Load<GameObject>(s.Substring(7));
                else if (t == typeof(string)) return s;
                else if (t.IsEnum) return Enum.Parse(t, s, true);
                else if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
                {
                    Transform found = Find(s, scope);
                    asset = found == null ? null : t == typeof(GameObject) ? (Object)found.gameObject : found.GetComponent(t);
                }
                if (asset == null || !t.IsInstanceOfType(asset)) throw new InvalidOperationException("Layout " + scope.file + ": no " + t.Name + " at \"" + s + "\"");
                return asset;
            }
            if (t == typeof(Vector3) || t == typeof(Color))
            {
                float[] f = new float[4] { 0, 0, 0, 1 };
                int i = 0;
                foreach (JsonElement e in v.EnumerateArray()) f[i++] = e.GetSingle();
                return t == typeof(Color) ? (object)new Color(f[0], f[1], f[2], f[3]) : new Vector3(f[0], f[1], f[2]);
            }
            if (t.IsEnum) return Enum.ToObject(t, v.GetInt32());
            if (t == typeof(bool)) return v.GetBoolean();
            if (v.ValueKind == JsonValueKind.Number) return System.Convert.ChangeType(v.GetDouble(), t, CultureInfo.InvariantCulture);
            throw new InvalidOperationException("Layout " + scope.file + ": can't make a " + t.Name + " of " + v.GetRawText());
        }
    }
}
