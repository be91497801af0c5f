/*
 * Currency-holding building data that also records whether its box dropped and opened.
 */
using System;

namespace Runtime.Data.ValueObject
{
    [Serializable]
    public class DropBoxBuildingVo : CurrencyHolderBuildingVo
    {
        public bool hasDropped;
        public bool hasOpened;
    }
}
