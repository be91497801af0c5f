// Stand-in for UnityEngine.Resources: assets the host registers in code (prefabs) and data assets read from
// JSON files under the Resources folders (Resources.Roots). A JSON asset names its class in "m_Script".
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> Registered = new Dictionary<string, Object>();
        private static readonly Dictionary<string, Object> Loaded = new Dictionary<string, Object>();

        /// <summary>Folders searched for JSON assets, as the Resources folders of a Unity project.</summary>
        public static readonly List<string> Roots = new List<string> { Path.Combine(AppContext.BaseDirectory, "Resources") };

        /// <summary>Makes an asset built in code loadable at the given path (prefabs).</summary>
        public static void Register(string path, Object asset) => Registered[path] = asset;

        internal static void Reset() => Loaded.Clear();

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path, Type type)
        {
            if (Registered.TryGetValue(path, out var asset) && type.IsInstanceOfType(asset)) return asset;
            if (Loaded.TryGetValue(path, out asset)) return type.IsInstanceOfType(asset) ? asset : null;
            var file = Roots.Select(r => Path.Combine(r, path + ".json")).FirstOrDefault(File.Exists);
            if (file == null) return null;
            asset = UnityJson.ReadAsset(JObject.Parse(File.ReadAllText(file)), type, Path.GetFileName(path));
            Loaded[path] = asset;
            return type.IsInstanceOfType(asset) ? asset : null;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            var prefix = path.TrimEnd('/');
            var paths = Registered.Keys.Where(k => prefix.Length == 0 || k.StartsWith(prefix + "/")).ToList();
            foreach (var root in Roots.Where(Directory.Exists))
            {
                var folder = Path.Combine(root, prefix);
                if (!Directory.Exists(folder)) continue;
                paths.AddRange(Directory.GetFiles(folder, "*.json", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal)
                    .Select(f => Path.GetRelativePath(root, f).Replace('\\', '/'))
                    .Select(f => f.Substring(0, f.Length - ".json".Length)));
            }

            return paths.Distinct().Select(p => Load(p, typeof(T))).OfType<T>().ToArray();
        }

        public static T[] FindObjectsOfTypeAll<T>() where T : Object =>
            Registered.Values.Concat(Loaded.Values).OfType<T>().Concat(Object.FindObjectsOfType<T>()).Distinct().ToArray();

        /// <summary>The class a JSON asset names in "m_Script", or the requested one.</summary>
        internal static Type AssetType(JObject json, Type requested)
        {
            var script = (string)json["m_Script"];
            if (script == null) return requested;
            return AppDomain.CurrentDomain.GetAssemblies().SelectMany(SafeTypes)
                .FirstOrDefault(t => (t.Name == script || t.FullName == script) && typeof(Object).IsAssignableFrom(t)) ?? requested;
        }

        internal static IEnumerable<Type> SafeTypes(System.Reflection.Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (System.Reflection.ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null);
            }
        }
    }
}
