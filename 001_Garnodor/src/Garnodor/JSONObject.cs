/*
 * Wraps a Newtonsoft JToken so callers can build JSON objects, parse text and read fields by key,
 * and the private constructor lets lookups return wrappers around child tokens.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Garnodor
{
    /// <summary>
    /// A JSON value: built up field by field (new JSONObject() is an empty object) or parsed from text, and read by key.
    /// </summary>
    public class JSONObject
    {
        private readonly JToken _token;

        public JSONObject() => _token = new JObject();
        /// <summary>
        /// A null text gives a JSON null value instead of parsing.
        /// </summary>
        public JSONObject(string text) => _token = text == null ? JValue.CreateNull() : JToken.Parse(text);
        public JSONObject(Dictionary<string, object> fields) => _token = new JObject(fields.Select(f => new JProperty(f.Key, ToToken(f.Value))));
        private JSONObject(JToken token) => _token = token ?? JValue.CreateNull();

        public bool IsNull => _token.Type == JTokenType.Null;
        public bool Boolean => _token.Value<bool>();
        public int Int => _token.Value<int>();
        /// <summary>
        /// A missing key yields a wrapper whose IsNull is true.
        /// </summary>
        public JSONObject this[string key] => new JSONObject(_token[key]);

        /// <summary>
        /// Works only while the token is a JSON object, as the parameterless and dictionary
        /// constructors make.
        /// </summary>
        public void AddField(string name, object value) => ((JObject)_token)[name] = ToToken(value);

        public override string ToString() => _token.ToString(Formatting.None);

        /// <summary>
        /// A JSONObject value is inserted as its own token, not serialized as a .NET object.
        /// </summary>
        private static JToken ToToken(object value) => value is JSONObject json ? json._token : value == null ? JValue.CreateNull() : JToken.FromObject(value);
    }
}
