// Stand-in for the maker's MVC framework panel request (MVC.Base.Runtime.Signals, .Enums): which panel to pop, how.
using MVC.Base.Runtime.Enums;

namespace MVC.Base.Runtime.Signals
{
    public class PopPanelArgs
    {
        public string PanelKey;
        public object PanelParam;
        public ScreenManagerState.StateOperator StateOperator;
        public ScreenManagerState.ScreenState PanelState;
    }
}

namespace MVC.Base.Runtime.Enums
{
    public static class ScreenManagerState
    {
        public enum StateOperator
        {
            Push,
            Clear
        }

        public enum ScreenState
        {
            Active,
            Sleep
        }
    }
}
