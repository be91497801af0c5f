/*
 * Wraps panel dispatches on ScreenSignals: Open pops a panel by key with an optional parameter.
 * Clear first pops the None key with a Clear operator and Sleep state, then dispatches a clear for
 * the given key.
 */
using MVC.Base.Runtime.Enums;
using MVC.Base.Runtime.Signals;
using Runtime.Enums;
using static MVC.Base.Runtime.Enums.ScreenManagerState;

namespace Runtime.Extensions
{
    public static class ScreenSignalsExt
    {
        /// <summary>
        /// Null-conditional: on a null ScreenSignals nothing is sent.
        /// </summary>
        public static void Open(this ScreenSignals screenSignals, string panelKey, object panelParam = null)
        {
            screenSignals?.DispatchPopPanel(new PopPanelArgs
            {
                PanelKey = panelKey,
                PanelParam = panelParam
            });
        }

        public static void Clear(this ScreenSignals screenSignals, string panelKey)
        {
            screenSignals.DispatchPopPanel(new PopPanelArgs
            {
                PanelKey = ProjectKeys.ScreenKeys.None,
                StateOperator = StateOperator.Clear,
                PanelState = ScreenState.Sleep
            });
            screenSignals.DispatchClearPanel(panelKey);
        }
    }
}
