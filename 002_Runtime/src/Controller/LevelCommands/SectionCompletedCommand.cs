/*
 * When a section completes, dispatches a level-finished event filled from the player, game, stack,
 * building and level-config models, then dispatches the section-complete signal with false. The
 * level-finished event is always dispatched before the section-complete signal.
 */
using Runtime.Model;
using Runtime.Model.Level;
using Runtime.Model.Mechanics;
using Runtime.Model.Player;
using Runtime.Model.RuntimeBuildingModel;
using Runtime.Signals;

namespace Runtime.Controller.LevelCommands
{
	public class SectionCompletedCommand : MVC.Base.Runtime.Concrete.Controller.MVCCommand
	{
		[Inject] private IRuntimeLevelDataModel runtimeLevelDataModel { get; set; }
		[Inject] private ILevelConfigDataModel  levelConfigDataModel  { get; set; }
		[Inject] private IPlayerModel           playerModel           { get; set; }
		[Inject] private LevelSignals           levelSignals          { get; set; }
		[Inject] private IGameModel             gameModel             { get; set; }
		[Inject] private GameplaySignals        gameplaySignals       { get; set; }
		[Inject] private IUnitStackModel        unitStackModel        { get; set; }
		[Inject] private IRuntimeBuildingModel  runtimeBuildingModel  { get; set; }
		public override void Execute()
		{
			// A CurrentEventLevelIndex of -1 selects the normal level. For example, event index 3
			// gives LevelIndex 3 with IsEventLevel true, while -1 falls back to currentLevelIndex
			// with IsEventLevel false. ItemCount takes the result of IsBuildingStackEmpty
			// unchanged.
			levelSignals.LevelFinishedEvent.Dispatch(new LevelFinishedEventProperties()
			{
				LevelIndex        = playerModel.CurrentEventLevelIndex != -1
					? playerModel.CurrentEventLevelIndex
					: playerModel.currentLevelIndex,
				IsEventLevel      = playerModel.CurrentEventLevelIndex != -1,
				IsTutorialLevel   = playerModel.IsTutorial,
				ItemCount         = unitStackModel.IsBuildingStackEmpty(),
				TotalGoldAmount   = gameModel.MechanicalGoldAmount,
				TotalGemAmount    = gameModel.MechanicalGemAmount,
				TotalElBisAmount  = gameModel.MechanicalElBisAmount,
				GameMode          = levelConfigDataModel.GameMode,
				FootballRandomNum = runtimeBuildingModel.TutorialFootballNum,
				RoomNumber        = playerModel.UnitPerLevelRandomSeedInterval
			});
			gameplaySignals.CompleteSectionSignal.Dispatch(false);
		}
	}
}
