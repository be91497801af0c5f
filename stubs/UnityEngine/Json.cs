// Stand-in for UnityEngine.JsonUtility, over Newtonsoft.Json with Unity's rules: public and [SerializeField] fields,
// no properties; a reference to an engine object is written as its asset path and read back through Resources.
using System;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static string ToJson(object obj) => obj == null ? "" : JsonConvert.SerializeObject(obj, Formatting.None, UnityJson.Settings);

        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));

        /// <summary>
        /// Unity throws when asked to create a new ScriptableObject or MonoBehaviour from JSON,
        /// whereas here a ScriptableObject type goes through ObjectReferenceConverter and
        /// ReadAsset.
        /// </summary>
        public static object FromJson(string json, Type type) =>
            string.IsNullOrEmpty(json) ? null : JsonConvert.DeserializeObject(json, type, UnityJson.Settings);
    }

    internal static class UnityJson
    {
        public static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ContractResolver = new FieldResolver(),
            Converters = { new ObjectReferenceConverter() },
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            EqualityComparer = System.Collections.Generic.ReferenceEqualityComparer.Instance,
            TypeNameHandling = TypeNameHandling.Auto,
            SerializationBinder = new ClassNameBinder()
        };

        public static Object ReadAsset(JObject json, Type requested, string name)
        {
            var type = Resources.AssetType(json, requested);
            if (!typeof(ScriptableObject).IsAssignableFrom(type)) return null;
            var asset = (ScriptableObject)Activator.CreateInstance(type, true);
            asset.name = name;
            json.Remove("m_Script");
            using (var reader = json.CreateReader()) JsonSerializer.Create(Settings).Populate(reader, asset);
            asset.Message("Awake");
            asset.Message("OnEnable");
            return asset;
        }

        private sealed class FieldResolver : DefaultContractResolver
        {
            protected override System.Collections.Generic.List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                var members = new System.Collections.Generic.List<MemberInfo>();
                for (var t = objectType; t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType)
                {
                    // Public readonly fields are written and read here as well, though Unity's
                    // serializer skips readonly fields.
                    members.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(f => (Object.IsSerialized(f) || f.IsInitOnly && f.IsPublic) && !typeof(Delegate).IsAssignableFrom(f.FieldType)));
                    members.AddRange(t.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(p => p.CanWrite && p.GetIndexParameters().Length == 0 && p.GetCustomAttributes(true).Any(a => a.GetType().Name == "OdinSerializeAttribute")));
                }

                return members;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var property = base.CreateProperty(member, memberSerialization);
                property.Readable = true;
                property.Writable = true;
                property.Ignored = false;
                return property;
            }
        }

        /// <summary>A value of a class derived from its field's type names its class in "$type" (a class name, as "m_Script").</summary>
        private sealed class ClassNameBinder : DefaultSerializationBinder
        {
            public override void BindToName(Type serializedType, out string assemblyName, out string typeName)
            {
                assemblyName = null;
                typeName = serializedType.FullName;
            }

            public override Type BindToType(string assemblyName, string typeName) =>
                AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName)).FirstOrDefault(t => t != null) ??
                AppDomain.CurrentDomain.GetAssemblies().SelectMany(Resources.SafeTypes).First(t => t.Name == typeName);
        }

        /// <summary>Engine objects travel as their asset path; a missing art asset reads back as a blank placeholder.</summary>
        private sealed class ObjectReferenceConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType) => typeof(Object).IsAssignableFrom(objectType);

            /// <summary>
            /// An engine object is written as its name string, where Unity's JsonUtility writes an
            /// object holding its instance id.
            /// </summary>
            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                var o = value as Object;
                if (!o) writer.WriteNull();
                else writer.WriteValue(o.name);
            }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                if (reader.TokenType == JsonToken.Null) return null;
                if (reader.TokenType == JsonToken.StartObject && typeof(ScriptableObject).IsAssignableFrom(objectType))
                {
                    return ReadAsset(JObject.Load(reader), objectType, objectType.Name);
                }

                var path = reader.Value?.ToString() ?? "";
                var asset = Resources.Load(path, objectType);
                if (asset != null || objectType == typeof(GameObject) || typeof(Component).IsAssignableFrom(objectType) ||
                    objectType.IsAbstract || typeof(ScriptableObject).IsAssignableFrom(objectType)) return asset;
                var placeholder = (Object)Activator.CreateInstance(objectType, true);
                placeholder.name = path;
                return placeholder;
            }
        }
    }
}
