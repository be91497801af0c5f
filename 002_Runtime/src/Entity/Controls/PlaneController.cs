/*
 * Drives a plane body and animates its visual movement root with DOTween. Motion has two modes,
 * chosen by the collider type. With a MeshCollider, the body follows the given direction and the
 * root pitches and rolls from the measured vertical velocity. With any other collider, the body
 * flies along its forward axis and banks by the direction's x. SetControlRootOut starts an endless
 * random tumble of the root, and SetControlRootIn kills those tweens and restores the resting
 * pose. FixedUpdate measures the velocity that Motion reads. OnCollisionEnter reports hits on
 * units through EventManager.
 */
using GarnoDor.Attributes;
using DG.Tweening;
using Runtime.Entity.Units;
using Runtime.Manager;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Runtime.Entity.Controls
{
    public class PlaneController : MonoBehaviour
    {
        [OwnComponent][SerializeField] private Rigidbody attachedRb;
        [OwnComponent][SerializeField] private Collider attachedCollider;
        [SerializeField] public Transform planeMovementRoot;

        public Vector3 velocity { get; private set; }
        public bool isControlRootOut { get; private set; }

        private Vector3 _prevPos;

        private Vector3 _lastDir;
        private float _lastSpeed;

        public float a;
        public float b;

        public float rotLerp;
        public float anlgeDiv;


        public bool detectCollisions
        {
            get => attachedRb.detectCollisions;
            set => attachedRb.detectCollisions = value;
        }

        public void Motion(Vector3 dir, float speedMult)
        {
            // Mesh-collider mode: the body moves along dir itself.
            if (attachedCollider is MeshCollider)
            {
                attachedRb.velocity = dir * speedMult;
                // velocity comes from the last FixedUpdate. Example: with velocity.y of -4, the
                // target is 20 degrees, clamped to -20..30 for pitch and to ±20×anlgeDiv for roll.
                // rotLerp is the fraction of the gap closed per call.
                planeMovementRoot.localEulerAngles = new Vector3(
                    Mathf.LerpAngle(planeMovementRoot.localEulerAngles.x, Mathf.Clamp(-velocity.y * 5, -20, 30),
                        rotLerp), 0,
                    Mathf.LerpAngle(planeMovementRoot.localEulerAngles.z,
                        Mathf.Clamp(-velocity.y * 5, anlgeDiv * -20, anlgeDiv * 20), rotLerp));
            }
            else
            {
                // Eases the root to a local height of 50 while out of control, or back to 0
                // otherwise, over 0.2 s. A new tween starts on every Motion call.
                planeMovementRoot.DOLocalMoveY(isControlRootOut ? 50 : 0, 0.2f);

                // Only dir.x is used in this mode, for the bank. Example: dir.x = 1 aims the roll
                // at 10 degrees, within ±20×anlgeDiv.
                attachedRb.velocity = transform.forward * speedMult;
                planeMovementRoot.localEulerAngles = new Vector3(0, 0,
                    Mathf.LerpAngle(planeMovementRoot.localEulerAngles.z,
                        Mathf.Clamp(dir.x * 10, anlgeDiv * -20, anlgeDiv * 20), rotLerp));
            }
        }

        public void SetControlRootOut()
        {
            // Capsule-collider planes also get the height tween here.
            if (attachedCollider is CapsuleCollider)
                planeMovementRoot.DOLocalMoveY(isControlRootOut ? 50 : 0, 0.2f);

            attachedCollider.enabled = true;
            isControlRootOut = true;
            // The child turns to (0,-90,-90) over 0.3 s. After that, the root runs two one-shot
            // rotations and then a third that loops forever. Each lasts a random 1 to 1.5 s. The
            // two branches differ only in the final looped target.
            planeMovementRoot.GetChild(0).DORotate(new Vector3(0, -90, -90), 0.3f).OnComplete(() =>
            {
                // The integer Range excludes its maximum, so this is 0 or 1 with equal odds.
                var choice = Random.Range(0, 2);
                if (choice == 0)
                    planeMovementRoot.transform.DORotate(new Vector3(0, 350, 350), Random.Range(1f, 1.5f))
                        .OnComplete(
                            () => planeMovementRoot.transform.DORotate(new Vector3(0, 10, 350), Random.Range(1f, 1.5f))
                                .OnComplete(() =>
                                    planeMovementRoot.transform.DORotate(new Vector3(0, 10, 10), Random.Range(1f, 1.5f))
                                        .SetLoops(-1, LoopType.Restart)));
                else
                    planeMovementRoot.transform.DORotate(new Vector3(0, 350, 350), Random.Range(1f, 1.5f))
                        .OnComplete(
                            () => planeMovementRoot.transform.DORotate(new Vector3(0, 10, 350), Random.Range(1f, 1.5f))
                                .OnComplete(() =>
                                    planeMovementRoot.transform.DORotate(new Vector3(0, 350, 10), Random.Range(1f, 1.5f))
                                        .SetLoops(-1, LoopType.Restart)));
            });
        }

        /// <summary>
        /// Undoes SetControlRootOut: stops the tumble and puts the movement root back in place.
        /// </summary>
        public void SetControlRootIn()
        {
            isControlRootOut = false;
            // Killing the tweens on the root and on the child, including the endless loop, comes
            // first, so no running tween overwrites the reset pose.
            planeMovementRoot.DOKill();
            planeMovementRoot.GetChild(0).DOKill();
            planeMovementRoot.localPosition = Vector3.zero;
            planeMovementRoot.localRotation = Quaternion.identity;
            planeMovementRoot.GetChild(0).localRotation = Quaternion.identity;
        }

        private void FixedUpdate()
        {
            // While moving more than 0.001 units per step or out of control, physics drives the
            // body; otherwise isKinematic is left as is.
            if ((transform.position - _prevPos).magnitude > 0.001f || isControlRootOut)
                attachedRb.isKinematic = false;

            // Velocity is the displacement over one fixed step. Example: 0.2 units in 0.02 s gives
            // 10 units per second.
            velocity = (transform.position - _prevPos) / Time.fixedDeltaTime;
            _prevPos = transform.position;
            _lastSpeed = velocity.magnitude;
            _lastDir = velocity.normalized;
        }

        private void OnCollisionEnter(Collision other)
        {
            Debug.Log("coll check");
            // Hits are ignored while the rigidbody's collision detection is off.
            if (detectCollisions == false) return;
            Debug.Log("77thmessengerwalk");
            // Only hits whose root object carries a unit are reported as a death, passing
            // this plane and that root.
            if (other.transform.root.GetComponent<BaseUnitMono>())
            {
                Debug.Log("77thmessenger");
                // The event pairs this plane's object with the root object that was hit.
                var collisionData = new CollisionData(gameObject, other.transform.root.gameObject);
                EventManager.InvokeEvent(GameEventType.ON_DIE_CLASS, collisionData);
            }
        }
    }
}
