using System;
using GarnoDor.Attributes;
using Runtime.Entity.Units;
using UnityEngine;
using UnityEngine.AI;

namespace Runtime.Entity.Controls
{
    [RequireComponent(typeof(BaseUnitMono))]
    public class UnitController : MonoBehaviour
    {
        [OwnComponent] [SerializeField] private Rigidbody rb;
        [OwnComponent] [SerializeField] private Collider col;

        public Vector3 velocity { get; private set; }
        public Vector3 moveToPoint { get; set; }
        public Vector3 lookAtTheDest { get; set; }
        public float fireInterval = 1f;
        private FootSoldierMoveInfoVo _moveInfo;
        private float _nextFireTime;

        public UnitController()
        {
        }

        /// <summary>
        /// A mover that drives the given navmesh agent instead of a rigidbody.
        /// </summary>
        public UnitController(FootSoldierMoveInfoVo moveInfo)
        {
            _moveInfo = moveInfo;
            moveInfo.navMeshAgent.updateRotation = moveInfo.lookAtMovementDirOnMoving;
        }

        /// <summary>
        /// The mover's agent, or, on the unit's own component before its first mover exists, the unit's agent.
        /// </summary>
        private NavMeshAgent agent => _moveInfo != null ? _moveInfo.navMeshAgent : GetComponent<NavMeshAgent>();
        public float speed => agent.speed;
        public bool canInteract => agent && agent.isOnNavMesh;
        public bool isArrivedToDestination => !agent.hasPath || agent.remainingDistance <= agent.stoppingDistance;
        public bool isAimed => Vector3.Angle(agent.transform.forward, lookAtTheDest - agent.transform.position) < 15f;

        /// <summary>
        /// True at most once per fireInterval; reading it while true starts the next interval.
        /// </summary>
        public bool canFire
        {
            get
            {
                if (Time.time < _nextFireTime) return false;
                _nextFireTime = Time.time + fireInterval;
                return true;
            }
        }

        private void Awake()
        {
            if (!rb) rb = GetComponent<Rigidbody>();
            if (!col) col = GetComponent<Collider>();
        }

        public bool detectCollisions
        {
            get => rb.detectCollisions;
            set => rb.detectCollisions = value;
        }

        public Rigidbody rigidBody => rb;

        public bool isKinematic
        {
            get => rb.isKinematic;
            // Writes straight to the rigidbody, so it overrides anything that set the flag earlier
            // in the frame.
            set => rb.isKinematic = value;
        }

        public void Move(Vector3 dir)
        {
            agent.SetDestination(agent.transform.position + dir);
        }

        public void MoveTo(Vector3 point, Vector3 lookAtUponFinish)
        {
            lookAtTheDest = lookAtUponFinish;
            MoveTo(point);
        }

        public void MoveTo(Vector3 point)
        {
            moveToPoint = point;
            agent.SetDestination(point);
        }

        public void SetSpeed(float newSpeed) => agent.speed = newSpeed;

        public void StopMoveTo(bool teleport)
        {
            agent.ResetPath();
            moveToPoint = agent.transform.position;
        }

        public void UpdateTick(bool isAlive)
        {
            agent.isStopped = !isAlive;
            _moveInfo.onUpdatePositionAndRotation?.Invoke();
        }

        /// <summary>
        /// Once arrived, a living unit turns to the look-at point it was given with the order.
        /// </summary>
        public void LateUpdateTick(bool isAlive)
        {
            if (!isAlive || !_moveInfo.doLook || !isArrivedToDestination || lookAtTheDest == Vector3.zero) return;
            var position = agent.transform.position;
            agent.transform.LookAt(new Vector3(lookAtTheDest.x, position.y, lookAtTheDest.z));
        }

        public void OnTeamUnitDied() => agent.enabled = false;

        private void OnEnable()
        {
        }

        private void OnDisable()
        {
        }
    }

    /// <summary>
    /// What a foot soldier's mover needs: its agent, the walkable area and how it turns.
    /// </summary>
    public class FootSoldierMoveInfoVo
    {
        public int areaMask;
        public float agentRadius;
        public NavMeshAgent navMeshAgent;
        public Action onUpdatePositionAndRotation;
        public bool doLook;
        public bool lookAtMovementDirOnMoving;
    }
}
