using Runtime.Data.ValueObject;

namespace Runtime.Extensions
{
    public static class EntityVoExt
    {
        /// <summary>
        /// Has no effect, and the name parameter is ignored.
        /// </summary>
        public static void GenerateGuid(this BaseGameEntityVo baseGameEntityVo, string name = "")
        {
        }

        /// <summary>
        /// Returns source unchanged and ignores template.
        /// </summary>
        public static T ResetFromTemplateInstance<T>(this T source, T template)
            where T : BaseGameEntityVo
        {
            return source;
        }

        /// <summary>
        /// Always returns null.
        /// </summary>
        public static T CloneNewInstance<T>(this T template, string name = "")
            where T : BaseGameEntityVo
        {
            return default;
        }
    }
}
