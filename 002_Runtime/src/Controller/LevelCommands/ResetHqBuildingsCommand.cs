/*
 * Restores the current HQ's houses and machines to full scale. Each group tweens to Vector3.one
 * over 0.3 seconds.
 */
#region

using DG.Tweening;
using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Constants;
using Runtime.Manager;
using Runtime.Model.EntityData;
using Runtime.Model.Headquarters;
using Runtime.Model.Level;
using Runtime.Entity;
using Runtime.Entity.Animations;
using Runtime.Model.Player;
using Runtime.Model.PrefabModel;
using Runtime.Signals;
using Runtime.Util;
using UnityEngine;

#endregion

namespace Runtime.Controller.LevelCommands
{
    public class ResetHqBuildingsCommand : MVCCommand
    {
        [Inject]
        private IRuntimeHqModel       runtimeHqModel       { get; set; }
        [Inject]
        private IEntityDataModel      entityDataModel      { get; set; }
        [Inject]
        private IHqPriceConfigModel   hqPriceConfigModel   { get; set; }

        public override void Execute()
        {
            // The two tweens start together and use the default ease. Execute does not wait for
            // them, so anything that runs after this command may still see the buildings partly
            // scaled during those 0.3 seconds. Platforms and the distribution area are not
            // rescaled here.
            AnimationExtensions.SetScale(runtimeHqModel.CurrentHqData.HqView.ObjectView.Houses, Vector3.one, 0.3f);
            AnimationExtensions.SetScale(runtimeHqModel.CurrentHqData.HqView.ObjectView.Machines, Vector3.one, 0.3f);
        }
    }
}
