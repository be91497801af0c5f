/*
 * Command whose Execute passes straight to the injected headquarters model, asking it to reset its
 * custom override building levels.
 */
using Runtime.Model.Headquarters;
using Sirenix.Serialization;
using UnityEngine;

namespace Runtime.Controller.LevelCommands
{
	public class ResetHqBuildingsCustomOverrideCommand : MVC.Base.Runtime.Concrete.Controller.MVCCommand
	{
		[Inject]
	    private IRuntimeHqModel runtimeHqModel { get; set; }
	    public override void Execute()
	    {
		    runtimeHqModel.ResetCustomOverrideBuildingLevels();
	    }
	}
}
