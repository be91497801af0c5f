using Runtime.Enums;
using UnityEngine;

namespace Runtime.Entity.CurrencyStacker.CurrencyAligner
{
    /// <summary>
    /// Gives the local slot of the n-th stacked visual of a currency: one column per currency type,
    /// stacked upward.
    /// </summary>
    public class BaseCurrencyAligner : MonoBehaviour
    {
        public float itemHeight = 0.1f;
        public float columnSpacing = 0.3f;

        public virtual Vector3 GetLocalPoint(CurrencyType currencyType, int index)
        {
            return new Vector3((int)currencyType * columnSpacing, index * itemHeight, 0f);
        }
    }
}
