/*
 * Starts play by closing the open panel through the screen signals, then dispatching true on the
 * tutorial blocker signal.
 */
using Runtime.Signals;
using MVC.Base.Runtime.Signals;
using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Enums;
using Runtime.Model.Mechanics;
using Sirenix.Serialization;
using DBSCAN;
using Runtime.Data.Keys;

namespace Runtime.Controller.GameplayCommands
{
    public class StartGameCommand : MVCCommand
    {
        [Inject]
        private TutorialSignals tutorialSignals { get; set; }

        [Inject]
        private ScreenSignals screenSignals{ get; set; }
    
        
        public override void Execute()
        { 
            screenSignals.ClosePanelSignal.Dispatch();    
            // This runs after the panel close has been dispatched.
            tutorialSignals.Blockers.Dispatch(true);
        }
    }
}
