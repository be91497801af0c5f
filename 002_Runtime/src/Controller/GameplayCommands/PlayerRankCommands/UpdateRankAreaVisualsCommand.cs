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
        }
    }
}
