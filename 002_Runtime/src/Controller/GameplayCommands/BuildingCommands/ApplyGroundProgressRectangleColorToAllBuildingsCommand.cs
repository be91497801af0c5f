/*
 * Darkens and desaturates the colour of each active level renderer on every headquarters building
 * and shifts its hue, using the amounts in the level's gameplay settings. Execute reads those
 * settings once, then walks each building's renderer list in turn.
 */
using System.Linq;
using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Data.UI;
using Runtime.Entity.Misc;
using Runtime.Model.Headquarters;
using Runtime.Model.Level;
using Runtime.Model.Player;
using UnityEngine;

namespace Runtime.Controller.GameplayCommands.BuildingCommands
{
    public class ApplyGroundProgressRectangleColorToAllBuildingsCommand : MVCCommand
    {
        [Inject]
        private IRuntimeHqModel runtimeHqModel { get; set; }
        [Inject]
        private IPlayerModel playerModel { get; set; }
        [Inject]
        private ILevelConfigDataModel levelConfigDataModel { get; set; }

        public override void Execute()
        {
            VfxProgressBarGroundDataVo vo = levelConfigDataModel.gameplaySettingsDataSo.progressRectangleColorData;

            // The component is looked up on the parent of each building model, hidden buildings too; a
            // missing one gives null and fails in the loop.
            var modelRenderers = runtimeHqModel.AllHqBuildings.Select(buildingVo => buildingVo.gameObjectRef.GetComponentInParent<ModelsRenderers>(true));
            foreach (var renderer in modelRenderers)
            {
                foreach (var activeLevelRenderer in renderer.activeLevelRenderers)
                {
                    Color.RGBToHSV(activeLevelRenderer.color, out float h, out float s, out float v);
                    v -= vo.valueDecreaseAmount;
                    s -= vo.saturationDecreaseAmount;
                    // Hue is set to 64/255 unless saturation fell below 0.06, in which case 64/255
                    // is added instead; e.g. h 0.5 with s 0.4 gives about 0.251, while with s 0.03
                    // it gives about 0.751.
                    h += s < 0.06f ? 64f / 255f : -h + 64f / 255f;
                    activeLevelRenderer.SetColor(Color.HSVToRGB(h, s, v));
                }
            }
        }
    }
}
