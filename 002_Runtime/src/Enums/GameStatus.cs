/*
 * Status flags; each named value is one bit, so they combine.
 */
using System;

namespace Runtime.Enums
{
    [Flags]
    public enum GameStatus
    {
        None = 0,
        Blocked = 1 << 1,
        ON_IDLE = 1 << 2,
        ON_COMBAT = 1 << 3
    }
}
