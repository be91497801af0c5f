/*
 * Keeps a shared GameStatus value in a ScriptableObject asset and reports every write to
 * OnGameStatusChanged. Block and UnBlock change only the Blocked flag, and Reset sets the value to
 * None.
 */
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
        /// Written only through Value, which notifies OnGameStatusChanged.
        /// </summary>
        private GameStatus _Value;
        public bool CanSave { get; }

        public GameStatus Value
        {
            get { return _Value; }
            set
            {
                _Value = value;
                OnGameStatusChanged?.Invoke(_Value);
            }
        }

        public void Block()
        {
            // Every write notifies listeners, even when Blocked was already set and the value is
            // unchanged.
            Value |= GameStatus.Blocked;
        }

        public void UnBlock()
        {
            Value &= ~GameStatus.Blocked;
        }

        public void Reset()
        {
            Value = GameStatus.None;
        }
    }
}
