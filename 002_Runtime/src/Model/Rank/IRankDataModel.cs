using UnityEngine;

namespace Runtime.Model.Rank
{
 /// <summary>
 /// All three lookups take the same rank index.
 /// </summary>
 public interface IRankDataModel
 {
  Texture GetRankTexture(int i);
  Sprite GetRankSprite(int i);
  string GetRankName(int i);
 }
}
