using strange.extensions.signal.impl;

namespace Runtime.Signals
{
    /// <summary>
    /// Dispatched by UIContext once its bindings are mapped.
    /// </summary>
    public class UIInitSignal : Signal
    {
    }
}
