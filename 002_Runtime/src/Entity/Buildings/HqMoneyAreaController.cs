using System;
using System.Collections.Generic;
using Runtime.Data.ValueObject;
using Runtime.Enums;
using UnityEngine;

namespace Runtime.Entity.Buildings
{
    /// <summary>
    /// The money area of the HQ; it is told of purchases made by moving currency in a zone.
    /// </summary>
    public static class HqMoneyAreaController
    {
        public static Action<Currency> IncorrectHqTransactionBasedPurchases;
    }

    /// <summary>
    /// An amount of one currency.
    /// </summary>
    public struct Currency
    {
        public CurrencyType type;
        public int amount;

        public Currency(CurrencyType type, int amount)
        {
            this.type = type;
            this.amount = amount;
        }
    }

    /// <summary>
    /// Amounts sent with a zone entry to cancel what the money area counted.
    /// </summary>
    public static class UnitArg
    {
        public const float X_PERS_NEGATIVE = 1f;
        public const int XXX_BIG_NEGATIVE = -1000;
    }

    /// <summary>
    /// A building marking the start or end of the red (enemy) side.
    /// </summary>
    public class RedBuildingStartEndMono : BaseHqBuildingMono
    {
        [SerializeField] private HqBuildingVo _hqBuildingVo;

        public override HqBuildingVo hqBuildingVo
        {
            get => _hqBuildingVo;
            protected set => _hqBuildingVo = value;
        }
    }

    /// <summary>
    /// The coin counters shown over the player while buying, the top one being the live one.
    /// </summary>
    public class CoinTextPool
    {
        public readonly Stack<CoinText> Stack = new Stack<CoinText>();
    }

    public class CoinText
    {
        public string text;
        public int value;

        public void SetValue(string newText, int newValue)
        {
            text = newText;
            value = newValue;
        }
    }
}
