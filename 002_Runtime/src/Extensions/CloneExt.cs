/*
 * Deep-copies a value by serializing it to JSON with Odin's SerializationUtility and deserializing
 * a fresh T.
 */
using Sirenix.Serialization;

namespace Runtime.Extensions
{
    public static class CloneExt
    {
        public static T DeepClone<T>(this T obj)
        {
            var bytes = SerializationUtility.SerializeValue(obj, DataFormat.JSON);

            return SerializationUtility.DeserializeValue<T>(bytes, DataFormat.JSON);
        }
    }
}
