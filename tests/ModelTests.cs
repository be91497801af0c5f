using Runtime.Data.ValueObject;
using Runtime.Data.ValueObject.Wrapper;
using Runtime.Enums;
using Runtime.Model;
using Runtime.Model.AnalyticsModel;
using Runtime.Model.EntityData;
using Runtime.Model.Headquarters;
using Runtime.Model.IAP;
using Runtime.Model.Level;
using Runtime.Model.Mechanics;
using Runtime.Model.Player;
using Runtime.Model.PrefabModel;
using Runtime.Model.Rank;
using Runtime.Model.RuntimeBuildingModel;
using Runtime.Model.SceneContextModel;
using Runtime.Model.SoundModel;
using Runtime.Model.TutorialModel;
using Runtime.Model.Unit;
using Runtime.Model.Unlock;
using Runtime.Model.Upgrade;
using strange.extensions.injector.impl;
using Xunit;

namespace Tests
{
    public class ModelTests
    {
        [Fact]
        public void ModelsLoadTheShippedConfigData()
        {
            GameRun.Boot();
            var models = new InjectionBinder();

            var level = models.GetInstance<ILevelConfigDataModel>().GetLevelCycled(0);
            Assert.Equal("Level_1", level.sceneName);
            Assert.Equal(5, level.enemyPlacements.Length);
            Assert.Equal(PoolKey.PlayerPrefab, models.GetInstance<ILevelConfigDataModel>().GetPlayerPoolKey());
            Assert.IsType<SpawnerBuildingVo>(models.GetInstance<IEntityDataModel>().GetDataFor(PoolKey.HQ_Tent_1));
            Assert.Equal(15, models.GetInstance<IRuntimeHqModel>().GetConfig.buildingPlacements.Length);
            Assert.True(models.GetInstance<IHqPriceConfigModel>().GetAllPriceFor(BuildingType.TENT, out var prices));
            Assert.Equal(10, prices[1][0].amount);
            Assert.Equal(new[] { 0, 1 }, models.GetInstance<IHqUnlockConfigModel>().GetRequirements("HQ_Tent_1").buildingLevelsEnabledLevel);
            var scenes = models.GetInstance<ISceneContextModel>();
            Assert.Equal(ContextType.UI_CONTEXT, scenes.GetInitialContext());
            Assert.Equal("Level", scenes.GetSceneName(ContextType.LEVEL_CONTEXT));
            Assert.Equal(ContextType.UI_CONTEXT, scenes.GetContextType("UI"));
            Assert.NotNull(models.GetInstance<IRankDataModel>().GetRankSprite(0));
            Assert.NotEmpty(models.GetInstance<ISoundModel>().GetSoundList());
            Assert.NotNull(models.GetInstance<IGameModel>().PoolHelper);
            Assert.Equal(0, models.GetInstance<IRuntimeUpgradeModel>().upgradeCount);
            Assert.NotNull(models.GetInstance<IPrefabModel>());
            Assert.NotNull(models.GetInstance<ITutorialModel>());
            Assert.NotNull(models.GetInstance<IRuntimeUnitModel>().AllUnits);
            Assert.NotNull(models.GetInstance<IRuntimeBuildingModel>());
            Assert.NotNull(models.GetInstance<IUnitStackModel>());
            Assert.NotNull(models.GetInstance<IRuntimeLevelDataModel>().runtimeLevelDataVo);
            Assert.False(models.GetInstance<IAnalyticsModel>().HasInteractedBefore("HQ_Tent_1"));
            Assert.False(models.GetInstance<IIAPModel>().HasNoAdsPurchased());
            Assert.False(models.GetInstance<IBuildingUnlockHistoryModel>().HasUnlockedBuilding("HQ_Tent_1"));
        }

        [Fact]
        public void PlayerAndHqModelsSaveAndLoadBackInANewInstance()
        {
            GameRun.Boot();
            GameRun.Run("step 120");
            var player = new InjectionBinder().GetInstance<IPlayerModel>();
            player.loadLevelIndex = 3;
            player.currentLevelIndex = 2;
            player.playerRankIndex = 1;
            player.PlayerCurrency.SetCurrency(CurrencyType.DOG_TAG_GREY, 42);
            player.currentMount = MountType.JEEP;
            player.SoundEnabled = false;
            player.LastAppVersion = "1.2.3";
            player.Save();
            var hq = new InjectionBinder().GetInstance<IRuntimeHqModel>();
            hq.GetBuildingById("HQ_Tent_1").buildingStatsVo.buildingLevel = 1;
            hq.Save();

            var fresh = new InjectionBinder();
            fresh.Bind<IPlayerModel>().To<PlayerModel>().ToSingleton();
            fresh.Bind<IRuntimeHqModel>().To<RuntimeHqModel>().ToSingleton();
            var loadedPlayer = fresh.GetInstance<IPlayerModel>();
            loadedPlayer.Load();
            var loadedHq = fresh.GetInstance<IRuntimeHqModel>();
            loadedHq.Load();

            Assert.NotSame(player, loadedPlayer);
            Assert.Equal((3, 2, 1, 42, MountType.JEEP, false, "1.2.3"), (loadedPlayer.loadLevelIndex, loadedPlayer.currentLevelIndex,
                loadedPlayer.playerRankIndex, loadedPlayer.PlayerCurrency.GetCurrency(CurrencyType.DOG_TAG_GREY), loadedPlayer.currentMount,
                loadedPlayer.SoundEnabled, loadedPlayer.LastAppVersion));
            Assert.Equal(15, loadedHq.AllHqBuildings.Count);
            var tent = Assert.IsType<SpawnerBuildingVo>(loadedHq.GetBuildingById("HQ_Tent_1"));
            Assert.Equal(1, tent.buildingStatsVo.buildingLevel);
            Assert.NotEmpty(tent.entitiesToSpawn);
        }
    }
}
