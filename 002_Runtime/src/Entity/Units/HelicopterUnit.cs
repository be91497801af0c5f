/*
 * Flies a helicopter combat unit toward ordered points, aims its turret, fires rocket bursts and
 * plays its death sequence. FixedUpdate runs MovementLoop toward moveToPoint, which is kept in the
 * combat state machine. Movement stops when the unit enters the XZ stop box or marks itself inside
 * its circle radius, and at that point autonomous combat is enabled. LateUpdate turns the turret,
 * and UpdateTick starts a burst whenever the turret is aimed and no burst is running. Rockets call
 * back into OnRocketStartFire and OnRocketHit, which deals the area damage.
 */
using System.Collections;
using System.Collections.Generic;
using Runtime.Extensions;
using Runtime.Data.ValueObject;
using Runtime.Entity.Animations;
using static Runtime.Entity.Animations.HelicopterRocket;
using Runtime.Entity.Animations.Tank;
using Runtime.Entity.Controls;
using Runtime.Manager;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;

namespace Runtime.Entity.Units
{
    /// <summary>
    /// A combat helicopter that flies to ordered points and fires rockets at its target
    /// </summary>
    public class HelicopterUnit : CombatUnit, IRocketHitListener
    {
        /// <summary>
        /// Open box around moveToPoint that ignores height. For example, with stopMovementOffest.x
        /// = 1, x = 5 and target x = 5.5, the check passes because 6 &gt; 5.5 and 4 &lt; 5.5. A
        /// target exactly 1 away fails the strict test.
        /// </summary>
        public bool isArrivedToDestination =>
            transform.position.x + stopMovementOffest.x > moveToPoint.x &&
            transform.position.x - stopMovementOffest.x < moveToPoint.x &&
            transform.position.z + stopMovementOffest.z > moveToPoint.z &&
            transform.position.z - stopMovementOffest.z < moveToPoint.z;

        /// <summary>
        /// Because this is false, Move always returns at once and movement comes only through
        /// MoveTo orders.
        /// </summary>
        public override bool canInteract => false;

        public Vector3 moveToPoint
        {
            get => combatStateMachine.moveToPoint;
            set => combatStateMachine.moveToPoint = value;
        }

        public Vector3 lookAtTheDest
        {
            get => combatStateMachine.lookAtTheDest;
            set => combatStateMachine.lookAtTheDest = value;
        }

        public bool usePathFinding => combatStateMachine.usePathFinding;

        /// <summary>
        /// Both vectors are flattened, so only yaw counts: the turret is aimed within 5 degrees of
        /// the target's bearing whatever the height difference.
        /// </summary>
        public bool isAimed => currentTarget != null &&
                               Vector3.Angle(turretTransform.forward.WithY(0),
                                   (currentTarget.position - turretTransform.position).WithY(0)) <= 5f;

        /// <summary>
        /// _fireRoutine stays set for the whole burst, so a new burst waits until BurstRoutine
        /// clears it.
        /// </summary>
        public bool canFire => currentTarget != null && isAimed && _fireRoutine == null;

        public Transform weaponMuzzle => rockets != null && rockets.Length > 0
            ? rockets[0].rocketFireTransformer
            : turretTransform;

        [SerializeField, Header("Tank")] private TankExplosion tankExplosion;
        [SerializeField] private HelicopterController helicopterController;

        [SerializeField] private HelicopterRocket[] rockets;
        public int burstFireCount = 3;
        public float burstProjectileDelay = 0.25f;
        public float speed = 1f;
        private Coroutine _fireRoutine;
        public Transform aimAt;
        [SerializeField] private MeshRenderer[] highlightRenderers;
        [SerializeField] private AudioSource deathSound;
        [SerializeField] private AudioSource rotorSound, fireSound;
        [SerializeField] private ParticleSystem deathParticle;
        public Material hitMaterial;
        public Material defaultMaterial;
        private bool _hasSetHitMaterials;
        private float _lastHitTime;

        protected override void OnUnitVoSet(BaseGameEntityVo baseGameEntityVo)
        {
        }

        public override void OnUnitVoUpdated()
        {
            base.OnUnitVoUpdated();
        }


        private void OnEnable()
        {
        }

        /// <summary>
        /// Stamping _moveOrderTime restarts MovementLoop's speed ramp. The one-argument overload
        /// leaves the stamp and lookAtTheDest untouched.
        /// </summary>
        public void MoveTo(Vector3 point, Vector3 lookAtUponFinish)
        {
            moveToPoint = point;
            lookAtTheDest = lookAtUponFinish;
            _moveOrderTime = Time.time;
        }

        protected override void OnUnitDied()
        {
            base.OnUnitDied();
            tankExplosion.aimAt = transform;
            StartCoroutine(DeathBlinkRoutine());
        }

        public override void TakeDamage(int amount)
        {
            base.TakeDamage(amount);
        }

        private IEnumerator DeathBlinkRoutine()
        {
            // There is one blink per point of maxHealthPoint, 0.3 s apart, so 10 points blink for
            // 3 s. Passes alternate between hitMaterial and the saved material.
            for (float i = maxHealthPoint; i > 0; i--)
            {
                for (int j = 0; j < highlightRenderers.Length; j++)
                {
                    // Before switching to hitMaterial, the current material is saved into
                    // defaultMaterial, and the next pass restores it.
                    if (!_hasSetHitMaterials)
                        defaultMaterial = highlightRenderers[j].material;
                    highlightRenderers[j].material = _hasSetHitMaterials ? defaultMaterial : hitMaterial;
                }

                _hasSetHitMaterials = !_hasSetHitMaterials;


                yield return new WaitForSeconds(0.3f);
            }

            deathParticle.transform.forward = -transform.forward;
            // Unparented so the effect stays in the world while the helicopter object is returned
            // to the pool; it goes back to its place on the helicopter afterwards.
            var deathParticleLocalPosition = deathParticle.transform.localPosition;
            deathParticle.transform.SetParent(null);
            deathParticle.Play();
            IEnumerator DeathParticleRoutine()
            {
                yield return new WaitForSeconds(0.5f);
                deathParticle.Stop();
                yield return new WaitForSeconds(3.5f);
                // Four seconds after the particle starts, the object goes back to the pool. The
                // particle is then reattached at its saved local position.
                returnPoolDelay.ReturnToPoolDelayed(gameObject);
                deathParticle.transform.SetParent(transform, false);
                deathParticle.transform.localPosition = deathParticleLocalPosition;
            }
            StartCoroutine(DeathParticleRoutine());
        }

        public void MoveTo(Vector3 point)
        {
            moveToPoint = point;
        }

        public void Move(Vector3 direction)
        {
            if (!canInteract)
                return;
        }

        /// <summary>
        /// The current position lies inside the stop box, so FixedUpdate no longer calls
        /// MovementLoop.
        /// </summary>
        public void StopMoveTo(bool teleport = false)
        {
            moveToPoint = transform.position;
        }

        
        
        protected virtual void MovementLoop()
        {
            // The target is lifted to muzzle height, so this is a horizontal distance.
            var dist = Vector3.Distance(weaponMuzzle.position, moveToPoint.WithY(weaponMuzzle.position.y));
            //14 degree lean fwd increment position by speed and t and the Z lean by 21 degrees time
            Vector3 dir = moveToPoint - transform.position;
            Vector3 localDir = transform.parent.InverseTransformDirection(dir);
            Vector3 localForward = transform.parent.InverseTransformDirection(transform.forward);
            Vector3 localRight = transform.parent.InverseTransformDirection(transform.right);

            // Speed ramps from 15 to (maxSpeed + 15) * 1.15 over the time dist / maxSpeed since
            // the last order. With maxSpeed 10 and dist 50, the top speed is 28.75; after 2.5 s, t
            // = 0.5 and speed is 21.875. Lerp clamps t at 1.
            float moveSpeed = Mathf.Lerp(15f, (maxSpeed+(15f))*1.15f, ((Time.time - _moveOrderTime) / (dist / (maxSpeed))));

            // The nose pitches 14 degrees and the body rolls 21 degrees, with each sign chosen by
            // the side the destination lies on.
            Quaternion forwardLeanRotation = Quaternion.AngleAxis(Vector3.Dot(transform.forward, localDir) >= 0 ? -14 : 14, localRight);
            Quaternion rightLeanRotation = Quaternion.AngleAxis(Vector3.Dot(transform.right, dir) >= 0 ? 21 : -21, localForward);
            // Combine the two lean rotations
            Quaternion combinedLeanRotation = forwardLeanRotation * rightLeanRotation;
            Quaternion newRotation = Quaternion.Slerp(transform.localRotation, combinedLeanRotation, 1f * Time.deltaTime);
            // The quaternion's x, y and z components scaled by 360 become the tilt, which is zero
            // only when the unit sits exactly on its destination.
            helicopterController.tilt = dir.magnitude <= 0f ? new Vector3(0, 0, 0) : new Vector3(newRotation.x * 360, newRotation.y * 360, newRotation.z * 360);

            // Pitch eases toward moveSpeed / 15, so it is 1 at the base speed of 15.
            rotorSound.pitch = Mathf.Lerp(rotorSound.pitch,moveSpeed/15f,Time.deltaTime);
            
            // After the first second, Time.time exceeds 1 and Lerp clamps it, so SpeedRotate takes
            // moveSpeed directly.
            helicopterController.SpeedRotate = Mathf.Lerp(helicopterController.SpeedRotate, moveSpeed, Time.time);
            // Clamp(3000, 0, 2000) evaluates to 2000.
            helicopterController.TailSpeedRotate =
                Mathf.Lerp(helicopterController.TailSpeedRotate, Mathf.Clamp(3000, 0, 2000), 15 * Time.deltaTime);


            Vector3 transformDir = (moveToPoint - transform.position).normalized;
            transformDir = new Vector3(transformDir.x, 0, transformDir.z);
            transform.position += transformDir * (moveSpeed * Time.deltaTime);

            //Update position based on Circle
            if (dist > combatSightRadius)
            {
                // Beyond both radii, the unit also closes a deltaTime share of the full 3D gap,
                // height included. Within circleRadius the flag is set, which halts movement.
                if (dist > circleRadius.magnitude)
                    transform.position = Vector3.Lerp(transform.position,moveToPoint,Time.deltaTime);
                else
                {
                    isInCircleRadius = dist <= circleRadius.magnitude;
                    AllowAutonomousCombat(true);
                }
            }
            else
            {
                // Inside sight range, combat is enabled, but movement only halts if circleRadius
                // is reached too.
                isInCircleRadius = dist <= circleRadius.magnitude;
                AllowAutonomousCombat(true);
            }
        }

        /// <summary>
        /// Inside FixedUpdate, Time.deltaTime returns the fixed step. Movement stays off once
        /// isInCircleRadius is set, until OnGetFromPool clears it.
        /// </summary>
        protected virtual void FixedUpdate()
        {
            if (isInCircleRadius)
                return;
            if (transform.position.x + stopMovementOffest.x > moveToPoint.x &&
                transform.position.x - stopMovementOffest.x < moveToPoint.x &&
                transform.position.z + stopMovementOffest.z > moveToPoint.z &&
                transform.position.z - stopMovementOffest.z < moveToPoint.z)
                return;
            MovementLoop();
        }

        //this takes care of if the unit should defend itself or secure an area without being controlled
        public override void AllowAutonomousCombat(bool allowAutonomousCombat)
        {
            base.AllowAutonomousCombat(allowAutonomousCombat);
        }

        private void LateUpdate()
        {
            // A unit settled in its circle without path finding keeps its turret heading.
            if (isInCircleRadius && !usePathFinding)
                return;
            TransformPositionBound();

            // Look at aim at
            var lookAtTarget = lookAtTheDest;
            if (currentTarget != null)
            {
                // The target is flattened to turret height, while lookAtTheDest is used as given.
                lookAtTarget = new Vector3(currentTarget.position.x, turretTransform.position.y,
                    currentTarget.position.z);
            }

            // The turret closes half a deltaTime share of the angle each frame, so isAimed becomes
            // true gradually.
            turretTransform.forward = Vector3.Lerp(turretTransform.forward, lookAtTarget - turretTransform.position,
                Time.deltaTime * 0.5f);
        }

        public override void UpdateTick()
        {
            base.UpdateTick();
            if (isAlive) CombatLoop();
        }

        private void CombatLoop()
        {
            if (currentTarget == null)
                return;
            if (canFire) _fireRoutine = StartCoroutine(BurstRoutine());
        }

        /// <summary>
        /// Fires burstFireCount volleys, burstProjectileDelay apart; the next burst may start once this one is over.
        /// </summary>
        private IEnumerator BurstRoutine()
        {
            // Every rocket fires on each pass. With 3 volleys, 0.25 s apart, and two rockets, six
            // rockets fire and the handle clears after 0.75 s. A lost target skips shots but keeps
            // the waits.
            for (var i = 0; i < burstFireCount; i++)
            {
                FireProjectileToCurrentTarget();
                yield return new WaitForSeconds(burstProjectileDelay);
            }

            _fireRoutine = null;
        }


        private void FireProjectileToCurrentTarget()
        {
            if (currentTarget == null)
                return;
            foreach (var rocket in rockets)
            {
                //Offset the height so it doesn't go in the ground
                var targetPosition =
                    currentTarget.position + new Vector3(0, 1f, 0);
                var rocketPos = rocket.rocketFireTransformer.position;
                // Each rocket gets its own arc from its own muzzle, all aimed at the target's
                // position.
                var projVelo = CalculateMotionParabolaVelocity(rocketPos, targetPosition, 20f);
                // Only the magnitude of the computed velocity reaches Fire.
                rocket.Fire(rocketPos, targetPosition, projVelo.magnitude, false);
            }
        }

        public override void OnGetFromPool()
        {
            base.OnGetFromPool();
            // Pooled units keep the old destination and circle otherwise and would fly straight back
            // to it, or not fly at all.
            moveToPoint = transform.position;
            isInCircleRadius = false;
            // With path finding off, LateUpdate stops once the unit settles in its circle.
            combatStateMachine.usePathFinding = false;
        }

        public override void OnReturnFromPool()
        {
            base.OnReturnFromPool();
            unitEntityGO.SetActive(false);
        }

        /// <summary>
        /// The blast hurts every living unit of another team within the impact radius of the hit.
        /// </summary>
        public void OnRocketHit(Vector3 point)
        {
            // Every active BaseUnitMono is scanned on each hit. Units without a unitVo or on this
            // team are skipped, and damage applies at a distance equal to the radius too.
            foreach (var unit in FindObjectsOfType<BaseUnitMono>())
                if (unit.unitVo != null && unit.unitVo.team != _unitVo.team &&
                    Vector3.Distance(unit.transform.position, point) <= impactRadiusUnitModifier.value)
                    unit.TakeDamage(damage.value);
        }

        public void OnRocketStartFire()
        {
            fireSound.Play();
        }
    }
}
