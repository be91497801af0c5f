/*
 * Turns joystick input into a ground-plane movement direction for the player soldier. Input is
 * ignored while control is off, while the camera is panning, or before SetPlayerMono has provided
 * a PlayerSoldier. If control is taken away or a pan starts after a move was given, LateUpdate
 * resets the soldier's direction to zero.
 */
using Runtime.Data.UnityObject;
using Runtime.Entity;
using Runtime.Entity.Units;
using UnityEngine;

namespace Runtime.Views.Managers.Player
{
    public class PlayerView : MVC.Base.Runtime.Abstract.View.MVCView
    {
        private PlayerSoldier _playerSoldier;
        private Camera _camera;

        public bool allowControl;
        private bool _hasGivenMoveOrder;
        private bool _isCameraPan;


        protected override void Start()
        {
            base.Start();
            // Camera.main can be null. In that case the joystick direction is used in world axes
            // without any rotation.
            _camera = Camera.main;
        }

        /// <summary>
        /// The axis moves the soldier on the ground plane, turned by the camera's heading.
        /// </summary>
        public void OnJoystickAxis(Vector2 axis)
        {
            if (!_playerSoldier || !allowControl || _isCameraPan) return;
            var direction = new Vector3(axis.x, 0, axis.y);
            // For example, with the camera's yaw at 90 degrees, axis (0,1) becomes (0,0,1) and is
            // rotated to (1,0,0). Pushing the stick up therefore moves the soldier along the
            // camera's forward heading.
            if (_camera) direction = Quaternion.Euler(0, _camera.transform.eulerAngles.y, 0) * direction;
            _playerSoldier.joystickInput.MovementDirection = direction;
            // Because of this, LateUpdate only resets the soldier after a non-zero direction was
            // actually given.
            _hasGivenMoveOrder = direction != Vector3.zero;
        }


        private void LateUpdate()
        {
            // A soldier still moving when control is taken or the camera pans is stopped here.
            if (!_hasGivenMoveOrder || allowControl && !_isCameraPan) return;
            _playerSoldier.joystickInput.MovementDirection = Vector3.zero;
            _hasGivenMoveOrder = false;
        }


        public void SetPlayerMono(FootSoldier footSoldier)
        {
            // The "as" cast leaves the field null for a FootSoldier that is not a PlayerSoldier,
            // and OnJoystickAxis then ignores all input.
            _playerSoldier = footSoldier as PlayerSoldier;
        }

        public void AllowControl(bool allowControl)
        {
            this.allowControl = allowControl;
        }

        public void OnPanInOutStarted()
        {
            _isCameraPan = true;
        }

        public void OnPanInOutFinished()
        {
            _isCameraPan = false;
        }
    }
}
