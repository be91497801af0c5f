/*
 * Ad signals: request a rewarded ad by string, receive its result with a success flag, set or
 * refresh banner visibility, and announce interstitial or rewarded ads being shown.
 */
using strange.extensions.signal.impl;

namespace Runtime.Signals
{
 public class AdSignals
 {
  public readonly Signal<string> ShowRewarded = new Signal<string>();
  public readonly Signal<string,bool> OnRewardedResult = new Signal<string, bool>();
  public readonly Signal<bool> SetBanner = new Signal<bool>();
  public readonly Signal UpdateBannerVisibility = new Signal();
  public readonly Signal OnInterShown = new Signal();
  public readonly Signal OnRewardedShown = new Signal();
 }
}
