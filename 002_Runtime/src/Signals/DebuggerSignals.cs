/*
 * Debug-menu signals: switch to a level index, or spawn air support.
 */
using strange.extensions.signal.impl;

namespace Runtime.Signals
{
 public class DebuggerSignals
 {
  public readonly Signal<int> OnSwitchLevelClick = new Signal<int>();
  public readonly Signal OnSpawnAirSupportClick = new Signal();
 }
}
