using System;
using Runtime.Enums;
using UnityEngine;

namespace Runtime.Data.UnityObject
{
    [CreateAssetMenu(fileName = "GameStatus", menuName = "LormeMex/GameStatus")]
    public class RD_GameStatus : ScriptableObject
    {
        public Action<GameStatus> OnGameStatusChanged;

        /// <summary>
        /// The setter never writes this field, so it stays at the enum default.
        /// </summary>
        private GameStatus _Value;
        /// <summary>
        /// CanSave has no setter and is never assigned, so it is always false.
        /// </summary>
        public bool CanSave { get; }

        public GameStatus Value
        {
            get { return _Value; }
            // Assigning Value raises no OnGameStatusChanged notification.
            set
            {
                
            }
        }

        public void Block()
        {
        }

        public void UnBlock()
        {
        }

        public void Reset()
        {
        }
    }
}
