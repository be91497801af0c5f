using strange.extensions.signal.impl;

namespace Runtime.Signals
{
 public class AnalyticsSignals
 {
  /// <summary>
  /// OnUpgradeInteract and OnUpgrade are separate events for the same InteractionArgs.
  /// </summary>
  public readonly Signal<InteractionArgs> OnUpgradeInteract = new Signal<InteractionArgs>();
  public readonly Signal<InteractionArgs> OnUpgrade = new Signal<InteractionArgs>();
  /// <summary>
  /// The player visits a medic tent.
  /// </summary>
  public readonly Signal OnMedicInteracted = new Signal();
 }
}
