/*
 * Groups StrangeIoC UI signals in one class: screen show and hide requests carrying string arrays,
 * a rate-us signal with an integer, and air-support screen visibility events.
 */
using strange.extensions.signal.impl;

namespace Runtime.Signals
{
    public class UISignals
    {
        public readonly Signal<string[]> HideScreens = new Signal<string[]>();
        public readonly Signal<string[]> ShowScreens = new Signal<string[]>();
        public readonly Signal<int> RateUs = new Signal<int>();
        public readonly Signal OnAirSupportScreenVisible = new Signal();
        public readonly Signal OnAirSupportScreenHidden = new Signal();
    }
}
