using Base.Utilities;
using Runtime.Entity.Units;
using UnityEngine;

namespace Runtime.Entity.Controls
{
    [RequireComponent(typeof(UnitEntity))]
    public class UnitController : MonoBehaviour
    {
        [OwnComponent] [SerializeField] private Rigidbody rb;
        [OwnComponent] [SerializeField] private Collider col;

        public Vector3 velocity { get; private set; }

        private void Awake()
        {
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
        }

        private void OnEnable()
        {
        }

        private void OnDisable()
        {
        }
    }
}
