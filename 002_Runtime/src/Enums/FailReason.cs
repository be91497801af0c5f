/*
 * Reasons a run can fail; None is the zero default.
 */
namespace Runtime.Enums
{
    public enum FailReason
    {
        None,
        HorseDied
    }
}
