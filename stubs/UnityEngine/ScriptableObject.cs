// Stand-in for UnityEngine.ScriptableObject: a data asset, created in code or loaded by Resources from JSON.
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

        public static ScriptableObject CreateInstance(Type type)
        {
            var instance = (ScriptableObject)Activator.CreateInstance(type, true);
            instance.name = "";
            instance.Message("Awake");
            instance.Message("OnEnable");
            return instance;
        }

        internal void Message(string message) => PlayerLoop.Find(GetType(), message, 0)?.Invoke(this, null);
    }
}
