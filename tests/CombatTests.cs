using System;
using System.Linq;
using Runtime.Entity.Tags;
using Runtime.Entity.Units;
using Runtime.Enums;
using Runtime.Model.Player;
using Runtime.Model.Headquarters;
using Runtime.Signals;
using Runtime.Extensions;
using strange.extensions.injector.impl;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

namespace Tests
{
    public class CombatTests
    {
        private readonly ITestOutputHelper _out;
        public CombatTests(ITestOutputHelper output) => _out = output;

        [Fact]
        public void Scratch()
        {
            GameRun.Boot();
            GameRun.Run("step 300");
            var models = new InjectionBinder();
            var lifeSaver = ((Runtime.Data.ValueObject.UnitVo)models.GetInstance<Runtime.Model.EntityData.IEntityDataModel>().GetDataFor(PoolKey.Solider_LifeSaver_F)).CloneNewInstance();
            lifeSaver.cachedPosition = new Vector3(6, 0, -10);
            lifeSaver.cachedScale = Vector3.one;
            models.GetInstance<Runtime.Model.Unit.IRuntimeUnitModel>().AddUnit(lifeSaver);
            models.GetInstance<ModelSignals>().OnUnitAdded.Dispatch(lifeSaver);
            models.GetInstance<GameplaySignals>().OnLifeSaverSpawned.Dispatch(lifeSaver);
            GameRun.Run("step 5");
            _out.WriteLine("lifesavers " + UnityEngine.Object.FindObjectsOfType<LifeSaverUnit>().Length);
            var o = GameRun.Run("axis 0 1", "step 60", "axis 0 0", "step 10", "click ChargeButton");
            var l0 = UnityEngine.Object.FindObjectOfType<LifeSaverUnit>();
            var ff = (Component)typeof(LifeSaverUnit).GetField("unitFront", System.Reflection.BindingFlags.NonPublic|System.Reflection.BindingFlags.Instance).GetValue(l0);
            _out.WriteLine($"speed {l0.speed} dt {Time.deltaTime} front {ff.transform.position} parent {ff.transform.parent?.name} go {ff.gameObject.name} same {ff.transform.parent == l0.transform}");
            try { typeof(LifeSaverUnit).GetMethod("Update", System.Reflection.BindingFlags.NonPublic|System.Reflection.BindingFlags.Instance).Invoke(UnityEngine.Object.FindObjectOfType<LifeSaverUnit>(), null); } catch (Exception e) { _out.WriteLine(e.InnerException.ToString()); }
            _out.WriteLine($"after front {ff.transform.position}");
            for (int i = 0; i < 30; i++)
            {
                GameRun.Run("step 30");
                var ls = UnityEngine.Object.FindObjectOfType<LifeSaverUnit>();
                var dead = UnityEngine.Object.FindObjectsOfType<FootSolider>().Count(f => f.unitVo.team == 0 && f.isDead);
                _out.WriteLine($"t={Time.time:0.0} dead={dead} ls free={ls.isFree} assigned={ls.isAssignedToTheTask} front={((Component)typeof(LifeSaverUnit).GetField("unitFront", System.Reflection.BindingFlags.NonPublic|System.Reflection.BindingFlags.Instance).GetValue(ls)).transform.position} dest={typeof(LifeSaverUnit).GetField("_currentDest", System.Reflection.BindingFlags.NonPublic|System.Reflection.BindingFlags.Instance).GetValue(ls)} act={ls.isActiveAndEnabled} fc={(ls.fakeChild==null?"null":"ok")}");
            }
        }
    }
}
