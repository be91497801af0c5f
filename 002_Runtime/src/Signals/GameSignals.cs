/*
 * Game-wide signals for starting the game, finishing a context, exiting, requesting scene loads
 * and unloads with their start, progress and finish events, application pause, closing the loading
 * canvas and playing a sound.
 */
using strange.extensions.signal.impl;

namespace Runtime.Signals
{
 public class GameSignals
 {
  /// <summary>
  /// These three fields are not readonly, unlike the rest, so they can be replaced after
  /// construction.
  /// </summary>
  public Signal StartGame = new Signal();
  public Signal OnContextDone = new Signal();
  public Signal OnApplicationExit = new Signal();
  
  /// <summary>
  /// Scene signals carry the scene name; the progress variants also carry a float value.
  /// </summary>
  public readonly Signal<string> LoadScene = new Signal<string>();
  public readonly Signal<string> UnloadScene = new Signal<string>();
  public readonly Signal<string> OnSceneLoaded = new Signal<string>();
  public readonly Signal<string> OnSceneLoadStart = new Signal<string>();
  public readonly Signal<string,float> OnSceneLoadProgress = new Signal<string,float>();
  public readonly Signal<string> OnSceneUnloaded = new Signal<string>();
  public readonly Signal<string> OnSceneUnloadStart = new Signal<string>();
  public readonly Signal<string,float> OnSceneUnloadProgress = new Signal<string,float>();

  public readonly Signal<bool> OnApplicationPause = new Signal<bool>();

  public readonly Signal OnCloseLoadingCanvas = new Signal();
  /// <summary>
  /// Payload is the FMOD event path of the sound to play.
  /// </summary>
  public readonly Signal<string> onSoundPlay = new Signal<string>();
 }
}
