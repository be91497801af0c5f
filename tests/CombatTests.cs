using System;
using System.Linq;
using Runtime.Entity.Tags;
using Runtime.Entity.Units;
using Runtime.Enums;
using Runtime.Model.Player;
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
            GameRun.Run("step 300", "axis 0 1", "step 60", "axis 0 0", "step 10", "click ChargeButton", "step 900");
            foreach (var c in UnityEngine.Object.FindObjectsOfType<StackableCurrency>())
                _out.WriteLine($"tag {c.name} at {c.transform.position} active {c.gameObject.activeInHierarchy} dis {c.disableInteraction} cols {c.GetComponents<Collider>().Length}");
            var o = GameRun.Run("axis 0 1", "step 200", "axis 0 0", "step 60");
            _out.WriteLine(o);
            _out.WriteLine("grey " + new InjectionBinder().GetInstance<IPlayerModel>().PlayerCurrency.GetCurrency(CurrencyType.DOG_TAG_GREY));
            foreach (var c in UnityEngine.Object.FindObjectsOfType<StackableCurrency>())
                _out.WriteLine($"tag {c.name} at {c.transform.position} active {c.gameObject.activeInHierarchy} dis {c.disableInteraction}");
        }
    }
}
