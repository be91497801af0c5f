using System;

namespace Runtime.Views.UI.Signals
{
    /// <summary>
    /// UI notifications raised from code that holds no injected signals.
    /// </summary>
    public class UISignals
    {
        public static readonly UISignals Instance = new UISignals();

        /// <summary>
        /// Asks the level text to show the current level again.
        /// </summary>
        public Action onUpdateLevelText;
    }
}
