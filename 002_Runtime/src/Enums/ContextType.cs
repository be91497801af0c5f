/*
 * Context kinds, with NONE (0) as the default of unset fields.
 */
namespace Runtime.Enums
{
    public enum ContextType
    {
        NONE,
        UI_CONTEXT,
        LEVEL_CONTEXT,
    }
}
