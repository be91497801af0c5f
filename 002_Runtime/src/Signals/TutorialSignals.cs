using strange.extensions.signal.impl;
using UnityEngine;

namespace Runtime.Signals
{
    /// <summary>
    /// Each tutorial prompt has its own signal with no payload.
    /// </summary>
    public class TutorialSignals
    {
        public readonly Signal ShowFirstTentTutorial = new Signal();
        public readonly Signal ShowRankAreaTutorial = new Signal();
        public readonly Signal ShowCaptureFlagTutorial = new Signal();
        public readonly Signal UseNukeTutorial = new Signal();
        public readonly Signal UseAirportTutorial = new Signal();
        /// <summary>
        /// True raises the tutorial blockers over the game, false takes them down.
        /// </summary>
        public readonly Signal<bool> Blockers = new Signal<bool>();
        public readonly Signal StopTutorial = new Signal();
    }
}
