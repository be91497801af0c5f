/*
 * Gives a rank's texture, sprite and display name by rank index.
 */
using UnityEngine;

namespace Runtime.Model.Rank
{
 public interface IRankDataModel
 {
  Texture GetRankTexture(int rankIndex);
  Sprite GetRankSprite(int rankIndex);
  string GetRankName(int rankIndex);
 }
}
