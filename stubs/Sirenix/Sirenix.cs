// Stand-in for Odin (Sirenix.OdinInspector, Sirenix.Serialization): SerializedScriptableObject as a plain ScriptableObject,
// [OdinSerialize] (the JSON rules serialize what it marks), and SerializationUtility as a UTF-8 JSON round trip.
using System;
using System.Text;
using Newtonsoft.Json;
using UnityEngine;

namespace Sirenix.OdinInspector
{
    public class SerializedScriptableObject : ScriptableObject
    {
    }
}

namespace Sirenix.Serialization
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class OdinSerializeAttribute : Attribute
    {
    }

    public enum DataFormat
    {
        JSON
    }

    public static class SerializationUtility
    {
        public static byte[] SerializeValue<T>(T value, DataFormat format) =>
            Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(value, typeof(T), UnityJson.Settings));

        public static T DeserializeValue<T>(byte[] bytes, DataFormat format) =>
            JsonConvert.DeserializeObject<T>(Encoding.UTF8.GetString(bytes), UnityJson.Settings);
    }
}
