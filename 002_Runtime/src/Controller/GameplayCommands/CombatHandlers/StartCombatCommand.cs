/*
 * Drives one combat frame by frame until it is won or lost. OnInit gathers the player's foot
 * soldiers and tanks from the unit stacks, hooks their death events and requests the enemy
 * clusters. Each reply replaces the command's own cluster list and picks the cluster nearest the
 * soldiers' mean position. While a valid cluster is picked, OnUpdate reissues attack orders every
 * frame, splitting that cluster's enemies among the nearest tanks and soldiers. Death events keep
 * the tallies, request new clusters after an enemy death that does not end the section, and end
 * the combat, which reports statistics, rewards and level-ups on a win.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MVC.Base.Runtime.Concrete.Controller;
using Runtime.Data.ValueObject;
using Runtime.Data.ValueObject.Wrapper;
using Runtime.Entity;
using Runtime.Entity.Units;
using Runtime.Enums;
using Runtime.Model.Headquarters;
using Runtime.Model.Level;
using Runtime.Model.Mechanics;
using Runtime.Model.Unit;
using Runtime.Signals;
using UnityEngine;

namespace Runtime.Controller.GameplayCommands.CombatHandlers
{
    /// <summary>
    /// Per-frame combat driver: OnInit collects the player units, hooks their death events and asks
    /// for the enemy clusters; OnUpdate checks for defeat and gives orders once readyToStart is set.
    /// </summary>
    public class StartCombatCommand : BaseUpdaterCommand
    {
        [Inject] private GameplaySignals gameplaySignals { get; set; }
        [Inject] private IRuntimeUnitModel runtimeUnitModel { get; set; }
        [Inject] private IUnitStackModel unitStackModel { get; set; }
        [Inject] private IRuntimeHqModel runtimeHqModel { get; set; }
        [Inject] private IRuntimeLevelDataModel runtimeLevelDataModel { get; set; }

        /// <summary>
        /// False both when no cluster has been picked and when the picked cluster is flagged
        /// invalid; this value becomes readyToStart.
        /// </summary>
        public bool isClosestUnitClusterValid => _closestUnitCluster is { isValid: true };

        /// <summary>
        /// Mean position of every foot soldier, the dead included: soldiers at x = 0 and x = 4 give
        /// x = 2. It seeds the search for the nearest enemy cluster.
        /// </summary>
        public Vector3 playerSoldiersAverage =>
            _playerFootSoldiers.Aggregate(Vector3.zero, (allSum, soldier) => allSum + soldier.transform.position) /
            _playerFootSoldiers.Count;

        /// <summary>
        /// Own copy of the latest cluster list; each search takes the picked cluster off it, and
        /// every new cluster reply replaces it.
        /// </summary>
        private List<UnitClusterVo> _enemyClusters;

        private List<FootSoldier> _playerFootSoldiers;
        private List<TankUnit> _playerTanks;

        /// <summary>
        /// Player deaths counted by OnBaseUnitDead; the combat is lost once this reaches
        /// _maxPlayerUnitCount, which is fixed in OnInit.
        /// </summary>
        private int _deadPlayerUnitCount;
        private int _maxPlayerUnitCount;
        private int _deadEnemyUnitCount;
        private UnitClusterVo _closestUnitCluster;
        /// <summary>
        /// Set on each cluster reply; while true, OnUpdate reissues the attack orders every frame.
        /// </summary>
        private bool readyToStart;
        private bool _hasAttackOrderGiven;

        /// <summary>
        /// Where each enemy stood when first seen in a cluster reply; its keys are also the enemies
        /// whose death events OnRemove unhooks.
        /// </summary>
        private readonly Dictionary<CombatUnit, Vector3> _allEnemyStartPosition = new();

        /// <summary>
        /// The defeat check runs before any order, so a frame with no living player unit ends the
        /// combat as lost and gives no orders.
        /// </summary>
        protected override void OnUpdate()
        {
            var isAnyPlayerFootSoldiers = _playerFootSoldiers.Any(unit => !unit.isDead);
            var isAnyPlayerTanks = _playerTanks.Any(unit => !unit.isDead);

            if (!isAnyPlayerFootSoldiers && !isAnyPlayerTanks)
            {
                OnCombatComplete(false);
                return;
            }

            if (readyToStart)
                GiveAttackOrder();
        }

        private void StopAttackOrder()
        {
            for (var index = 0; index < _playerFootSoldiers.Count; index++)
            {
                var footSoldier = _playerFootSoldiers[index];
                footSoldier.MoveTo(footSoldier.transform.position);
                footSoldier.currentTargetCombatUnit = null;
            }

            for (var index = 0; index < _playerTanks.Count; index++)
            {
                var tankUnit = _playerTanks[index];
                tankUnit.AllowAutonomousCombat(false);
                tankUnit.aimAt = null;
                tankUnit.currentTargetCombatUnit = null;
            }

            for (var index = 0; index < _enemyClusters.Count; index++)
            {
                var unitCluster = _enemyClusters[index];
                for (var i = 0; i < unitCluster.soliders.Count; i++)
                {
                    var enemyUnit = unitCluster.soliders[i];
                    var unit = enemyUnit.GetComponent<CombatUnit>();
                    var startPoint = _allEnemyStartPosition[unit];
                    unit.SetDestination(startPoint);
                    unit.currentTargetCombatUnit = null;
                }
            }
        }

        /// <summary>
        /// Runs every frame while readyToStart holds, so targets and moves are reassigned each time
        /// from the units still alive. Only the closest cluster's enemies are handed out; enemies
        /// of other clusters get no orders here.
        /// </summary>
        private void GiveAttackOrder()
        {
            // The cluster total and the living count are both ints, so the division truncates
            // before CeilToInt: 10 enemies over 4 living soldiers gives 2, not 3. With no living
            // soldier left (only tanks fight on) the total is divided by one.
            var footStackedCount = Mathf.CeilToInt(_enemyClusters.Sum(cluster => cluster.soliders.Count) /
                                                   Math.Max(_playerFootSoldiers.Count(soldier =>
                                                       !soldier.isDead), 1));

            // Squared distances keep the same order as real ones without a square root, and the
            // nearest soldiers are handed out first.
            var soldiersByDistance = _playerFootSoldiers.Where(soldier => !soldier.isDead)
                .Select(soldier => soldier.GetComponent<FootSoldier>())
                .OrderBy(soldier => (soldier.transform.position - _closestUnitCluster.clusterCenter).sqrMagnitude)
                .ToList();

            var stackedFootSoldiers = new List<FootSoldier>();
            // Every living soldier is in the pool, nearest to the cluster first.
            var stackCount = soldiersByDistance.Count;
            for (var i = 0; i < stackCount; i++)
            {
                stackedFootSoldiers.Add(soldiersByDistance[0]);
                soldiersByDistance.Remove(soldiersByDistance[0]);
            }

            // A third of all tanks, dead ones included, rounded down: 7 tanks give 2, and 2 tanks
            // give none. Take then keeps the nearest living ones, so there are fewer if not enough
            // are alive.
            var tankCount = Mathf.FloorToInt(_playerTanks.Count / 3.0f);
            var unstackedTanks = _playerTanks.Where(tank => !tank.isDead)
                .OrderBy(tank => (tank.transform.position - _closestUnitCluster.clusterCenter).sqrMagnitude).Take(tankCount)
                .ToList();

            // Trace with 2 attacking tanks, footStackedCount 2 and 3 soldiers: enemies 0 and 1 go
            // to the tanks, enemy 2 is stacked, enemy 3 falls to the last branch, enemy 4 is
            // stacked and enemy 5 finds the pool empty. Once the tanks are used up, both soldier
            // branches hand out the next nearest soldier, one per enemy.
            var tankIndex = 0;
            for (var index = 0; index < _closestUnitCluster.soliders.Count; index++)
            {
                var enemyUnit = _closestUnitCluster.soliders[index];
                var enemyClusterUnit = enemyUnit.GetComponent<CombatUnit>();
                // Every enemy in the cluster fights back at its nearest living player soldier; with
                // none left it has no target and finds one itself.
                enemyClusterUnit.AllowAutonomousCombat(true);
                enemyClusterUnit.currentTargetCombatUnit = _playerFootSoldiers.Where(soldier => !soldier.isDead).OrderBy(soldier =>
                    (soldier.transform.position - enemyUnit.transform.position).sqrMagnitude).FirstOrDefault();
                // The first enemies go to the attacking tanks. With fewer enemies than living soldiers
                // footStackedCount is zero, and every later index counts as stacked.
                var isStacked = stackCount > 0 && _playerFootSoldiers.Count > 0 &&
                                index % Math.Max(footStackedCount, 1) == 0 && index >= unstackedTanks.Count;
                if (isStacked)
                {
                    // Needs a soldier left in the pool, and stackCount is decremented only when the
                    // pool check passes.
                    if (stackedFootSoldiers.Count == 0 || stackCount-- <= 0) continue;
                    var selectedFootSoldier = stackedFootSoldiers.First();
                    stackedFootSoldiers.Remove(selectedFootSoldier);
                    selectedFootSoldier.MoveTo(enemyClusterUnit.transform.position);
                    selectedFootSoldier.currentTargetCombatUnit = enemyClusterUnit;
                }
                else if (tankIndex < unstackedTanks.Count)
                {
                    // Each attacking tank takes one enemy, in order of the tanks' distance to the
                    // cluster centre.
                    var selectedTankUnit = unstackedTanks[tankIndex++];
                    selectedTankUnit.AllowAutonomousCombat(true);
                    selectedTankUnit.currentTargetCombatUnit = enemyClusterUnit;
                    selectedTankUnit.aimAt = enemyClusterUnit.transform;
                }

                else
                {
                    if (stackedFootSoldiers.Count == 0 || stackCount-- <= 0) continue;
                    var selectedFootSoldier = stackedFootSoldiers.First();
                    stackedFootSoldiers.Remove(selectedFootSoldier);
                    selectedFootSoldier.MoveTo(enemyClusterUnit.transform.position);
                    selectedFootSoldier.currentTargetCombatUnit = enemyClusterUnit;
                }

                _hasAttackOrderGiven = true;
            }
        }

        /// <summary>
        /// Linear scan over the clusters: the first valid one seeds the search, then any cluster at
        /// the same or a smaller squared distance to toPoint takes its place, so on a tie the later
        /// cluster wins. With no list, an empty list or no valid cluster, the default value comes
        /// back.
        /// </summary>
        private UnitClusterVo FindClosestUnitCluster(Vector3 toPoint)
        {
            if (_enemyClusters == null || _enemyClusters.Count <= 0) return default;
            UnitClusterVo closestUnitClusterVo = default;
            for (var index = 0; index < _enemyClusters.Count; index++)
            {
                UnitClusterVo unitClusterVo = _enemyClusters[index];
                if (closestUnitClusterVo is not { isValid: true })
                {
                    if (!unitClusterVo.isValid) continue;
                    closestUnitClusterVo = unitClusterVo;
                    continue;
                }

                var minDistance = (closestUnitClusterVo.clusterCenter - toPoint).sqrMagnitude;
                var currentDistance = (unitClusterVo.clusterCenter - toPoint).sqrMagnitude;
                if (currentDistance > minDistance) continue;
                closestUnitClusterVo = unitClusterVo;
            }

            // Only the cluster found is taken off the list, once every cluster has been compared.
            _enemyClusters.Remove(closestUnitClusterVo);
            return closestUnitClusterVo;
        }

        /// <summary>
        /// Runs on each cluster reply: once after the request made in OnInit, and again after every
        /// enemy death that does not end the section. A reply with no valid cluster clears
        /// readyToStart, which stops the per-frame orders.
        /// </summary>
        private void OnEnemyClustersCalculated(List<UnitClusterVo> enemyClusters)
        {
            // A list of its own: the cluster taken off it stays in the list the other listeners got.
            _enemyClusters = enemyClusters.ToList();
            // Each enemy is hooked once: its start point is kept and its death counted.
            foreach (var enemy in enemyClusters.SelectMany(cluster => cluster.soliders).OfType<CombatUnit>())
                if (_allEnemyStartPosition.TryAdd(enemy, enemy.transform.position)) enemy.OnDead += OnBaseUnitDead;
            // The attack starts once there is a valid cluster to charge at.
            _closestUnitCluster = FindClosestUnitCluster(playerSoldiersAverage);
            readyToStart = isClosestUnitClusterValid;
            if (readyToStart) gameplaySignals.OnPlayerUnitsStartedAttacking.Dispatch(_closestUnitCluster);
        }

        /// <summary>
        /// Player units are gathered and hooked first. The reply listener is added before the
        /// request is dispatched, so a reply given during that dispatch is still caught.
        /// </summary>
        protected override void OnInit()
        {
            var allUnitsInStack = unitStackModel.GetAllUnits();
            // The wounded lying in the medic tent stay out of the fight.
            allUnitsInStack.Remove(runtimeHqModel.GetBuildingByType(BuildingType.MEDIC_TENT)?.id ?? "");

            _playerFootSoldiers = GetAllPlayerFootSoldiers(allUnitsInStack);
            _playerTanks = GetAllPlayerTanks(allUnitsInStack);

            // Fixed at the start, so units added to the stacks later are not counted.
            _maxPlayerUnitCount = _playerFootSoldiers.Count + _playerTanks.Count;

            AddOnDeadListeners(_playerFootSoldiers);
            AddOnDeadListeners(_playerTanks);

            gameplaySignals.OnCombatStarted.Dispatch();
            gameplaySignals.OnEnemyClustersCalculated.AddListener(OnEnemyClustersCalculated);
            gameplaySignals.RequestCalculateEnemyClusters.Dispatch();
        }

        protected override void OnRemove()
        {
            gameplaySignals.OnEnemyClustersCalculated.RemoveListener(OnEnemyClustersCalculated);
            // A finished combat no longer counts the deaths of a later one.
            foreach (var unit in _playerFootSoldiers.Concat<BaseUnitMono>(_playerTanks).Concat(_allEnemyStartPosition.Keys))
                unit.OnDead -= OnBaseUnitDead;
        }

        /// <summary>
        /// Flags the first count soldiers of the list; count must not exceed the list's length.
        /// </summary>
        private void MarkUnitsAsInjured(List<FootSoldier> footSoldiers, int count)
        {
            for (var index = 0; index < count; index++)
            {
                var footSoldier = footSoldiers[index];
                footSoldier.unitVo.markedAsInjured = true;
            }
        }

        /// <summary>
        /// Flattens every stack and keeps only the references that are FootSoldier; tanks and other
        /// unit types are left out.
        /// </summary>
        private List<FootSoldier> GetAllPlayerFootSoldiers(
            Dictionary<string, List<UnitVo>> allUnitsInStack)
        {
            return allUnitsInStack.SelectMany(stack => stack.Value).Select(unitVo => unitVo.reference).OfType<FootSoldier>()
                .ToList();
        }

        private List<TankUnit> GetAllPlayerTanks(
            Dictionary<string, List<UnitVo>> allUnitsInStack)
        {
            return allUnitsInStack.SelectMany(stack => stack.Value).Select(unitVo => unitVo.reference).OfType<TankUnit>().ToList();
        }

        /// <summary>
        /// Reached from OnUpdate when no player unit is alive, and from OnBaseUnitDead on a player
        /// loss or when every enemy of the section is dead. Statistics are sent before
        /// OnCombatDone, and on a win the rewards and upgrades are sent before it too.
        /// </summary>
        private void OnCombatComplete(bool hasPlayerWon)
        {
            Remove();
            gameplaySignals.OnPlayerUnitsStoppedAttacking.Dispatch();
            // The foot soldiers lying dead at the end are the wounded the medic tent takes in.
            var fallenFootSoldiers = _playerFootSoldiers.Where(soldier => soldier.isDead).ToList();
            MarkUnitsAsInjured(fallenFootSoldiers, fallenFootSoldiers.Count);
            gameplaySignals.OnCombatFinishStatistics.Dispatch(new GameplaySignals.CombatStatisticsArgs
            {
                deadPlayerUnitCount = _deadPlayerUnitCount, deadEnemyUnitCount = _deadEnemyUnitCount, hasWon = hasPlayerWon
            });
            if (hasPlayerWon)
            {
                // The reward counts the starting army, dead included: 9 foot soldiers and 4 tanks
                // give ceil(9/4) = 3 and ceil(4/3) = 2, so 3*2 + 2*3 = 12.
                var playerFootStackedCount = Mathf.CeilToInt((float)_playerFootSoldiers.Count / 4);
                var playerTankCount = Mathf.CeilToInt((float)_playerTanks.Count / 3);
                var playerUnitRewardCount = playerFootStackedCount * 2 + playerTankCount * 3;
                gameplaySignals.onUnitsRewarded.Dispatch(new RewardUnitEvent
                {
                    unitId = "1",
                    count = playerUnitRewardCount,
                });

                // Each living unit below the last level of its stack gains one level per win; dead
                // units and those at the cap are skipped.
                var allPlayerUnits = _playerFootSoldiers.Union<BaseUnitMono>(_playerTanks).ToList();
                for (var index = 0; index < allPlayerUnits.Count; index++)
                {
                    var unit = allPlayerUnits[index];
                    var unitStackVo = unitStackModel.GetUnitStackForUnit(unit.unitVo);
                    if (unit.unitVo.unitStatsVo.isDead || unit.unitVo.unitStatsVo.unitLevel >= unitStackVo.LastUnitLevelById) continue;

                    unit.unitVo.unitStatsVo.unitLevel++;

                    gameplaySignals.onUnitUpgraded.Dispatch(unit, unit.unitVo.unitStatsVo.unitLevel);
                }

                gameplaySignals.OnCombatDone.Dispatch(true);
                return;
            }

            gameplaySignals.OnCombatDone.Dispatch(false);
        }

        /// <summary>
        /// IsFromHostStack splits the sides: false counts as a player loss, true as an enemy kill.
        /// With 5 player units at the start, the fifth player death ends the combat as lost.
        /// </summary>
        private void OnBaseUnitDead(BaseEntityMono deadEntity)
        {
            switch (deadEntity)
            {
                case BaseUnitMono baseUnitMono when !baseUnitMono.IsFromHostStack:
                    _deadPlayerUnitCount++;
                    if (_maxPlayerUnitCount - _deadPlayerUnitCount <= 0)
                        OnCombatComplete(false);
                    break;
                case BaseUnitMono baseUnitMono when baseUnitMono.IsFromHostStack:
                    _deadEnemyUnitCount++;
                    // Victory needs every enemy of the section in play dead, those killed in an earlier
                    // combat of the section included; until then the next cluster is charged.
                    if (runtimeLevelDataModel.runtimeLevelDataVo.allEnemyUnitsAreDead)
                        OnCombatComplete(true);
                    else gameplaySignals.RequestCalculateEnemyClusters.Dispatch();
                    break;
            }
        }

        /// <summary>
        /// Hooks each soldier's death event to OnBaseUnitDead; OnRemove unhooks it when the command
        /// ends.
        /// </summary>
        private void AddOnDeadListeners(List<FootSoldier> footSoldiers)
        {
            for (var index = 0; index < footSoldiers.Count; index++)
            {
                var footSoldier = footSoldiers[index];
                footSoldier.OnDead += OnBaseUnitDead;
            }
        }

        private void AddOnDeadListeners(List<BaseUnitMono> units)
        {
            for (var index = 0; index < units.Count; index++)
            {
                var basePlayerUnitMono = units[index];
                basePlayerUnitMono.OnDead += OnBaseUnitDead;
            }
        }

        private void AddOnDeadListeners(List<TankUnit> tankUnits)
        {
            for (var index = 0; index < tankUnits.Count; index++)
            {
                var tank = tankUnits[index];
                tank.OnDead += OnBaseUnitDead;
            }
        }
    }
}
