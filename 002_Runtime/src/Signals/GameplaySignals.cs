/*
 * Holds the gameplay event channels as readonly StrangeIoC signals. Everything sharing one
 * GameplaySignals instance dispatches to and listens on the same Signal objects, and no holder can
 * swap a channel out from under existing listeners. Several channels come as a request and its
 * notification, such as StartCombat with OnCombatStarted, or RequestCalculateEnemyClusters and
 * CalculateEnemyClusters ahead of OnEnemyClustersCalculated, which hands on the resulting cluster
 * list. The nested structs are the payloads for the currency spawn, currency move-animation and
 * combat statistics signals; because they are structs, each listener gets its own copy on
 * dispatch.
 */
using System.Collections.Generic;
using Runtime.Data.ValueObject;
using Runtime.Data.ValueObject.Wrapper;
using Runtime.Entity.Buildings;
using Runtime.Entity.Tags;
using Runtime.Enums;
using Runtime.Views.Screens;
using strange.extensions.signal.impl;
using UnityEngine;

namespace Runtime.Signals
{
    public class GameplaySignals
    {
        /// <summary>
        /// Both currency spawn requests take a pool key, currency type, amount and pose; the
        /// dead-unit variant adds a duration.
        /// </summary>
        public readonly Signal<DeadUnitCurrencySpawnArgs> SpawnDeadUnitCurrency = new();
        public readonly Signal<UnitCurrencySpawnArgs> SpawnUnitCurrency = new();
        /// <summary>
        /// These ground notifications pass the StackableCurrency itself, so listeners can tell
        /// which piece appeared or left.
        /// </summary>
        public readonly Signal<StackableCurrency> CurrencySpawnedToGround = new();
        public readonly Signal<StackableCurrency> CurrencyRemovedFromGround = new();
        public readonly Signal<CurrencyMoveAnimationArgs> DoCurrencyMoveAnimation = new();
        public readonly Signal<StackableCurrency> RemoveCurrency = new();
        public readonly Signal<SpawnerHqBuildingMono> SpawnerBuildingSpawn = new();
        public readonly Signal<UnitVo> OnSpawnerBuildingUnitSpawned = new();
        public readonly Signal OnRankUpgraded = new();
        public readonly Signal PlayRankUpgradedAnimation = new();
        public readonly Signal<HqBuildingVo> OnNewBuildingUnlocked = new();
        public readonly Signal<HqBuildingVo> OnNewBuildingUnlockedNoRankUp = new();
        public readonly Signal<SpawnerBuildingVo> OnSpawnerBuildingUpdated = new();
        /// <summary>
        /// Cluster work is split into two parameterless steps. Only OnEnemyClustersCalculated
        /// carries the result, and its List&lt;UnitClusterVo&gt; is shared by reference among all
        /// listeners.
        /// </summary>
        public readonly Signal RequestCalculateEnemyClusters = new();
        public readonly Signal CalculateEnemyClusters = new();
        public readonly Signal<List<UnitClusterVo>> OnEnemyClustersCalculated = new();
        public readonly Signal StartCombat = new();
        public readonly Signal OnCombatStarted = new();
        public readonly Signal OnIdleStarted = new();
        /// <summary>
        /// One signal carries both states: true and false go through the same channel.
        /// </summary>
        public readonly Signal<bool> SetAllowPlayerControl = new();
        public readonly Signal<int> OnPlayerTakeDamage = new();
        public readonly Signal<UnitVo> OnPlayerDied = new();
        public readonly Signal<UnitVo> OnPlayerRevived = new();
        public readonly Signal<UnitVo> OnUnitDied = new();
        public readonly Signal<UnitVo> OnUnitGrabbedAmmo = new();
        public readonly Signal OnChargeAreaEnter = new();
        public readonly Signal<UnitVo> OnLifeSaverSpawned = new();
        public readonly Signal ClearAllGroundedTags = new();
        public readonly Signal OnHqTransferAnimStarted = new();
        public readonly Signal OnHqTransferAnimEnded = new();
        /// <summary>
        /// OnCombatDone carries only a bool. The full outcome, with hasWon and both death counts,
        /// travels separately in CombatStatisticsArgs through OnCombatFinishStatistics.
        /// </summary>
        public readonly Signal<bool> OnCombatDone = new();
        public readonly Signal<CombatStatisticsArgs> OnCombatFinishStatistics = new();
        public readonly Signal OnAllEnemyUnitsAreDead = new();
        
        /// <summary>
        /// The start of attacking names the target UnitClusterVo; the matching stop notification
        /// carries nothing.
        /// </summary>
        public readonly Signal<UnitClusterVo> OnPlayerUnitsStartedAttacking = new();
        public readonly Signal OnPlayerUnitsStoppedAttacking = new();
        
        /// <summary>
        /// Each rewarded outcome has its own parameterless signal rather than one signal with a
        /// type payload.
        /// </summary>
        public readonly Signal RewardedRepairRearmPlane = new();
        public readonly Signal RewardedAirSupport = new();
        public readonly Signal RewardedRearmNuke = new();
        public readonly Signal RewardedDropBox = new();
        /// <summary>
        /// The air-support offer was taken: its rewarded ad is asked for.
        /// </summary>
        public readonly Signal OnReleaseStarted = new();
        /// <summary>
        /// A friendly helicopter is called in (the air-support reward).
        /// </summary>
        public readonly Signal SpawnAirSupport = new();
        /// <summary>
        /// Unlike RewardedDropBox, this channel carries a Vector3 position together with an int,
        /// dispatched as the signal's two parameters.
        /// </summary>
        public readonly Signal<UnityEngine.Vector3, int> SpawnDropBoxAt = new();
        public readonly Signal OnNukeFired = new();
        public readonly Signal OnNukeButtonClick = new();
        public readonly Signal OnNukeExploded = new();
        public readonly Signal OnNukeUIReadyClick = new();
        public readonly Signal OnPlaneUIReadyClick = new();
        public readonly Signal OnAirSupportSpawned = new();
        public readonly Signal<string, bool> DisableBuildingInteraction = new();
        public readonly Signal<EnemyRole> OnPlayerRoleChanged = new();
        public readonly Signal<CameraActionStatus> OnCameraActionStatusChange = new();
        public readonly Signal<RewardUnitEvent> onUnitsRewarded = new();
        /// <summary>
        /// The airport delivered a plane; then the seconds left of its delivery.
        /// </summary>
        public readonly Signal<Runtime.Model.Mount.PlaneMountVo> OnPlaneBuildingInteracted = new();
        public readonly Signal<float> OnRemainingDelivery = new();
        /// <summary>
        /// Raises a building one level; the flag also sends ModelSignals.OnHqBuildingLevelUpdated.
        /// </summary>
        public readonly Signal<HqBuildingVo, bool> UpgradeHqBuilding = new();
        /// <summary>
        /// Fires the nuke of that building.
        /// </summary>
        public readonly Signal<NukeHqBuildingMono> FireNuke = new();
        /// <summary>
        /// The plane's return to base: objectives off, focus the next building, the return over.
        /// </summary>
        public readonly Signal OnDisableObjective = new();
        public readonly Signal OnFocusNextBuilding = new();
        public readonly Signal OnIsPlaneRtbFalse = new();
        /// <summary>
        /// A unit raised a level after a won combat, with its new level.
        /// </summary>
        public readonly Signal<Runtime.Entity.Units.BaseUnitMono, int> onUnitUpgraded = new();
        /// <summary>
        /// The payload type is nested inside LocationIndicatorScreensView, so dispatchers build
        /// that view's own args struct.
        /// </summary>
        public readonly Signal<LocationIndicatorScreensView.IndicateLocationArgs> IndicateLocation = new();
        public readonly Signal<bool> CompleteSectionSignal = new();
        
        
        
        /// <summary>
        /// Matches UnitCurrencySpawnArgs field for field, except for the extra duration.
        /// </summary>
        public struct DeadUnitCurrencySpawnArgs
        {
            public float duration;
            public Vector3 spawnPoint;
            public Quaternion spawnRotation;
            public PoolKey poolKey;
            public CurrencyType currencyType;
            public int Amount;
        }
        
        public struct UnitCurrencySpawnArgs
        {
            public Vector3 spawnPoint;
            public Quaternion spawnRotation;
            public PoolKey poolKey;
            public CurrencyType currencyType;
            public int Amount;
        }

        /// <summary>
        /// Describes one currency move between two TransformVo endpoints over a duration, with
        /// Scale and Loop carried alongside for the listener.
        /// </summary>
        public struct CurrencyMoveAnimationArgs
        {
            public TransformVo start;
            public TransformVo finish;
            public float duration;
            public CurrencyType currencyType;
            public float Scale;
            public int Loop;
        }

        /// <summary>
        /// Holds the death counts for both sides and the win flag, gathered into one payload for
        /// OnCombatFinishStatistics.
        /// </summary>
        public struct CombatStatisticsArgs
        {
            public int deadPlayerUnitCount;
            public int deadEnemyUnitCount;
            public bool hasWon;
        }
    }
}
