using System;
using Runtime.Data.ValueObject;

namespace Runtime.Extensions
{
    public static class EntityVoExt
    {
        /// <summary>
        /// Gives the vo a new unique id made of the name (the vo's own name when empty) and a guid.
        /// </summary>
        public static void GenerateGuid(this BaseGameEntityVo baseGameEntityVo, string name = "")
        {
            baseGameEntityVo.id = (string.IsNullOrEmpty(name) ? baseGameEntityVo.name : name) + "_" + Guid.NewGuid();
        }

        /// <summary>
        /// A fresh copy of template that keeps source's id and scene object.
        /// </summary>
        public static T ResetFromTemplateInstance<T>(this T source, T template)
            where T : BaseGameEntityVo
        {
            var reset = template.DeepClone();
            reset.id = source.id;
            reset.gameObjectRef = source.gameObjectRef;
            return reset;
        }

        /// <summary>
        /// A deep copy of template with a new unique id.
        /// </summary>
        public static T CloneNewInstance<T>(this T template, string name = "")
            where T : BaseGameEntityVo
        {
            var clone = template.DeepClone();
            clone.GenerateGuid(name);
            return clone;
        }
    }
}
