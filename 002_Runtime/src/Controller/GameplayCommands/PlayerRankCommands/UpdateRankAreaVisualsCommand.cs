/*
 * Looks up the rank area building and gives its view the sprite and name for the building's
 * current rank value.
 */
using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Model.Headquarters;
using Runtime.Model.Rank;


namespace Runtime.Controller.GameplayCommands.PlayerRankCommands
{
    public class UpdateRankAreaVisualsCommand : MVCCommand
    {
        [Inject] private IRuntimeHqModel runtimeHqModel { get; set; }
        [Inject] private IRankDataModel rankDataModel { get; set; }

        public override void Execute()
        {
            // The rank area shows the rank of its level.
            var rankArea = runtimeHqModel.GetBuildingByType(Enums.BuildingType.RANK_AREA);
            // The `is not` pattern also fails on a null Mono, so a missing rank area or view ends
            // here without an error.
            if (rankArea?.Mono is not Entity.Buildings.RankAreaHqBuildingMono rankAreaMono) return;
            rankAreaMono.UpdateRankTexture(rankDataModel.GetRankSprite(rankArea.CurrentRankValue), rankDataModel.GetRankName(rankArea.CurrentRankValue));
        }
    }
}
