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
  
 }
}
