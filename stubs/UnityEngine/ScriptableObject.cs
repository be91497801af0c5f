// Stand-in for UnityEngine.ScriptableObject: a data asset, created in code or loaded by Resources from JSON.
using System;
using System.Linq;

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

        internal void Message(string message)
        {
            for (var t = GetType(); t != null && t != typeof(ScriptableObject); t = t.BaseType)
            {
                var method = t.GetMethods(PlayerLoop.AnyInstance | System.Reflection.BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == 0);
                if (method == null) continue;
                method.Invoke(this, null);
                return;
            }
        }
    }
}
