using System;
using UnityEngine;

namespace EventBusses.Signals
{
    /// <summary>
    /// Unit-level requests a screen can listen to.
    /// </summary>
    public static class GameSignals
    {
        /// <summary>
        /// A unit asks for a target icon at a point: position, icon sprite, team state.
        /// </summary>
        public static Action<Vector3, Sprite, int> ON_TARGET_ICON_REQUESTED = delegate { };
    }
}
