using Runtime.Model.Player;
using UnityEngine;

namespace Runtime.Controller.LevelCommands
{
	/// <summary>
	/// Makes the level to load the current level.
	/// </summary>
	public class SetCurrentLevelToLoadLevelCommand : MVC.Base.Runtime.Concrete.Controller.MVCCommand
	{
		[Inject] private IPlayerModel playerModel { get; set; }
		public override void Execute()
		{
			playerModel.currentLevelIndex = playerModel.loadLevelIndex;
		}
	}
}
