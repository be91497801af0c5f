/*
 * Marked Obsolete, so any code using this enum draws a build warning.
 */
using System;

namespace Runtime.Enums
{
    [Obsolete]
    public enum ItemType
    {
        NONE,
        DOG_TAG,
        AMMO,
    }
}
