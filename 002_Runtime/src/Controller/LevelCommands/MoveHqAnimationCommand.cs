/*
 * Runs the animated move of the headquarters into the next level section. Execute hands a
 * coroutine to the injected update provider, so the command returns at once while the sequence
 * plays out over about 0.8 seconds. The coroutine sends a start signal and shrinks the current
 * HQ's object groups. It then advances the shared runtime level data to the next section and
 * announces the new section. After a short pause it sends an end signal.
 */
#region

using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using MVC.Base.Runtime.Abstract.Injectable.Provider;
using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Constants;
using Runtime.Entity;
using Runtime.Entity.Animations;
using Runtime.Manager;
using Runtime.Model;
using Runtime.Model.Headquarters;
using Runtime.Model.Level;
using Runtime.Model.Player;
using Runtime.Model.PrefabModel;
using Runtime.Signals;
using Runtime.Util;
using UnityEngine;

#endregion

namespace Runtime.Controller.LevelCommands
{
    /// <summary>
    /// Built by the MVC framework, which fills the [Inject] properties before Execute is called.
    /// </summary>
    public class MoveHqAnimationCommand : MVCCommand
    {
        [Inject]
        private IPrefabModel                  prefabModel            { get; set; }
        [Inject]
        private IUpdateProvider               updateProvider         { get; set; }
        [Inject]
        private CameraSignals                 cameraSignals          { get; set; }
        [Inject]
        private IRuntimeHqModel               runtimeHqModel         { get; set; }
        [Inject]
        private ILevelConfigDataModel         levelConfigDataModel   { get; set; }
        [Inject]
        private IRuntimeLevelDataModel        runtimeLevelDataModel  { get; set; }
        [Inject]
        private IPlayerModel                  playerModel            { get; set; }
        /// <summary>
        /// Injected GameObject that the cargo helper passes to each truck in place of an object of
        /// its own.
        /// </summary>
        [Inject]
        private GameObject                    context                { get; set; }
        [Inject]
        private IGameModel                    gameModel              { get; set; }
        [Inject]
        private GameplaySignals               gameplaySignals        { get; set; }
        [Inject]
        private LevelSignals                  levelSignals           { get; set; }

        private Vector3 GetNextHqLocationPosition()
        {
            return Vector3.zero;
        }

        /// <summary>
        /// The HQ shrinks away, the next section is loaded (its buildings placed there grow back),
        /// and the move ends.
        /// </summary>
        public override void Execute()
        {
            // A command is not a MonoBehaviour, so it cannot run a coroutine itself; the update
            // provider hosts the coroutine, which keeps running after Execute returns.
            updateProvider.StartCoroutine(MoveToNextSection());
        }

        private IEnumerator MoveToNextSection()
        {
            // Sent before any scaling starts, so listeners know the transfer has begun before the
            // buildings change.
            gameplaySignals.OnHqTransferAnimStarted.Dispatch();
            // The tweens run on their own; the wait that follows matches their 0.5 second
            // duration, so the section only changes once the buildings have shrunk away.
            ScaleDownAllBuildings(0.5f);
            yield return new WaitForSeconds(0.5f);
            var levelData = runtimeLevelDataModel.runtimeLevelDataVo;
            // The index must be raised before the lookup below. For example, moving from section 0
            // reads enemyCountPerSection[1]. An index past the end of that collection fails here.
            levelData.currentSectionIndex++;
            // Killed enemies are counted per section, so the count starts again from zero.
            levelData.killedEnemyUnitCount = 0;
            levelData.enemyUnitCount = levelData.enemyCountPerSection[levelData.currentSectionIndex];
            // Sent only after the index and enemy counts are updated, so listeners read the new
            // section's data.
            levelSignals.OnNewSectionLoaded.Dispatch();
            // A short hold after the new section loads; then the end signal closes the transfer.
            yield return new WaitForSeconds(0.3f);
            gameplaySignals.OnHqTransferAnimEnded.Dispatch();
        }

        /// <summary>
        /// Starts four tweens at the same moment, one for each object group of the current HQ, each
        /// driving it to zero scale with an InOutQuad ease. It does not wait for them to finish.
        /// </summary>
        private void ScaleDownAllBuildings(float duration)
        {
            AnimationExtensions.SetScale(runtimeHqModel.CurrentHqData.HqView.ObjectView.Platforms,
                    Vector3.zero,
                    duration)
                .SetEase(Ease.InOutQuad);
            AnimationExtensions.SetScale(runtimeHqModel.CurrentHqData.HqView.ObjectView.DistributionArea,
                    Vector3.zero,
                    duration)
                .SetEase(Ease.InOutQuad);
            AnimationExtensions.SetScale(runtimeHqModel.CurrentHqData.HqView.ObjectView.Houses,
                    Vector3.zero,
                    duration)
                .SetEase(Ease.InOutQuad);
            AnimationExtensions.SetScale(runtimeHqModel.CurrentHqData.HqView.ObjectView.Machines,
                    Vector3.zero,
                    duration)
                .SetEase(Ease.InOutQuad);
        }

        private void ScaleUpAllBuildings(float duration)
        {
            AnimationExtensions.SetScale(runtimeHqModel.CurrentHqData.HqView.ObjectView.Platforms,
                Vector3.one,
                duration);
            AnimationExtensions.SetScale(runtimeHqModel.CurrentHqData.HqView.ObjectView.DistributionArea,
                Vector3.one,
                duration);
            AnimationExtensions.SetScale(runtimeHqModel.CurrentHqData.HqView.ObjectView.Houses,
                Vector3.one,
                duration);
            AnimationExtensions.SetScale(runtimeHqModel.CurrentHqData.HqView.ObjectView.Machines,
                Vector3.one,
                duration);
        }

        private IEnumerator BaseCargoAnimationGoBrrr()
        {
            var cargoTrucks = runtimeHqModel.CurrentHqData.HqView.ObjectView.CargoTrucks;

            // A command has no gameObject of its own, so each truck gets the injected context as
            // both object arguments, with no targets and false for the flag.
            cargoTrucks.Enumerate<CargoTruck>(ct => ct.StartMoving(null, null, false, context, context));

            yield return new WaitForSeconds(cargoTrucks[0].CargoTruckMoveAnimationDuration + 0.25f);
        }
    }
}
