using Runtime.Component.Unit.Firer;
using Runtime.Components.Controller.Unit;
using Runtime.Data.UnityObject;
using Runtime.Entity;
using Runtime.Entity.Units;
using UnityEngine;

namespace Runtime.Views.Managers.Player
{
    /// <summary>
    /// Handles joystick input and camera pan state for the player's soldier.
    /// </summary>
    public class PlayerView : MVC.Base.Runtime.Abstract.View.MVCView
    {
        private PlayerSoldier _playerSoldier;
        private Camera _camera;

        /// <summary>
        /// Public so the mediator and the Inspector can change it. It is meant to gate joystick
        /// handling.
        /// </summary>
        public bool allowControl;
        private bool _hasGivenMoveOrder;
        /// <summary>
        /// Set between OnPanInOutStarted and OnPanInOutFinished, while the camera is panning.
        /// </summary>
        private bool _isCameraPan;


        protected override void Start()
        {
        }

        public void OnJoystickAxis(Vector2 axis)
        {
        }


        /// <summary>
        /// Runs after every Update in the frame, so it sees that frame's final input and camera
        /// state.
        /// </summary>
        private void LateUpdate()
        {
        }


        public void SetPlayerMono(FootSolider footSolider)
        {
        }

        public void AllowControl(bool allowControl)
        {
        }

        public void OnPanInOutStarted()
        {
        }

        public void OnPanInOutFinished()
        {
        }
    }
}
