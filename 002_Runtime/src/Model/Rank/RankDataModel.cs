using Runtime.Constants;
using Runtime.Data.UnityObject;
using UnityEngine;

namespace Runtime.Model.Rank
{
    public class RankDataModel : IRankDataModel
    {
        private CD_Ranks _ranks;

        [PostConstruct]
        private void OnPostConstruct()
        {
            _ranks = Resources.Load<CD_Ranks>(Paths.CD_RANKS);
        }

        public Texture GetRankTexture(int rankIndex) => _ranks.rankTextures[rankIndex];

        public Sprite GetRankSprite(int rankIndex) => _ranks.rankSprites[rankIndex];

        /// <summary>
        /// The rank's type name; empty for a rank the asset gives no type.
        /// </summary>
        public string GetRankName(int rankIndex) => _ranks.rankTypes.TryGetValue(rankIndex, out var rankType) ? rankType.ToString() : string.Empty;
    }
}
