using Runtime.Model.Player;
using UnityEngine;

namespace Runtime.Controller.LevelCommands
{
	/// <summary>
	/// Receives the player model by injection; Execute takes no action.
	/// </summary>
	public class SetCurrentLevelToLoadLevelCommand : MVC.Base.Runtime.Concrete.Controller.MVCCommand
	{
		[Inject] private IPlayerModel playerModel { get; set; }
		public override void Execute()
		{
			
		}
	}
}
