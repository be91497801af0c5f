using System.Collections.Generic;
using Runtime.Enums;
using UnityEngine;

namespace Runtime.Model.SoundModel
{
 public interface ISoundModel
 {
  /// <summary>
  /// Maps each sound type to at most one clip.
  /// </summary>
  Dictionary<SoundType, AudioClip> GetSoundList();
  /// <summary>
  /// The clips the sound manager plays, set from GetSoundList when it registers.
  /// </summary>
  Dictionary<SoundType, AudioClip> AudioClips { get; set; }
  /// <summary>
  /// Sources kept playing at a world position; a hit there plays no extra sound.
  /// </summary>
  Dictionary<Vector3, AudioSource> AttachedSounds { get; }
  
 }
}
