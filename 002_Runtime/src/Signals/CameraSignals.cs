using strange.extensions.signal.impl;
using UnityEngine;

namespace Runtime.Signals
{
 public class CameraSignals
 {
  /// <summary>
  /// Each camera move takes the Transform to target.
  /// </summary>
  public readonly Signal<Transform> PanInOutToObject = new Signal<Transform>();
  public readonly Signal<Transform> PanToObject = new Signal<Transform>();
  public readonly Signal<Transform> CutToObject = new Signal<Transform>();
  public readonly Signal SwitchToPlayerCamera = new Signal();
  /// <summary>
  /// The float is the fade duration.
  /// </summary>
  public readonly Signal<float> FadeIn = new Signal<float>();
  public readonly Signal<float> FadeOut = new Signal<float>();
  public readonly Signal SwitchToPlaneCamera = new Signal();
  /// <summary>
  /// Start and finish events come in pairs around a pan-in-out.
  /// </summary>
  public readonly Signal OnPanInOutStarted = new Signal();
  public readonly Signal OnPanInOutFinished = new Signal();
  /// <summary>
  /// Turns the camera back to its first rotation over the seconds given. OnTargetAllMountRtb is
  /// answered by the camera manager with the plane it now follows back to base.
  /// </summary>
  public readonly Signal<float> OnResetInitialCameraRot = new Signal<float>();
  public System.Func<Runtime.Entity.Mounts.BaseMount> OnTargetAllMountRtb;
 }
}
