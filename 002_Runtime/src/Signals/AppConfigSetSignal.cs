using strange.extensions.signal.impl;

namespace Runtime.Signals
{
    /// <summary>
    /// Dispatched by LevelContext once its bindings are mapped.
    /// </summary>
    public class AppConfigSetSignal : Signal
    {
    }
}
