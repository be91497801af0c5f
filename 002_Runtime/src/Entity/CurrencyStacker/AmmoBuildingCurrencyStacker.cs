/*
 * Adds nothing to PlayerCurrencyStacker and inherits all of its pile and scaling behaviour.
 */
using UnityEngine;

namespace Runtime.Entity.CurrencyStacker
{
    public class AmmoBuildingCurrencyStacker : PlayerCurrencyStacker
    {
    }
}
