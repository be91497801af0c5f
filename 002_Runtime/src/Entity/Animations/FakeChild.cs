using UnityEngine;

namespace Runtime.Entity.Animations
{
    /// <summary>
    /// Follows fakeParent as if it were a child, without being reparented in the hierarchy.
    /// </summary>
    public class FakeChild : MonoBehaviour
    {
        // Fields
        public UpdateType updateType; // 0x20
        /// <summary>
        /// Offset stored in the fake parent's local space, so the object keeps its placement when
        /// the parent moves or turns.
        /// </summary>
        private Vector3 _localPos; // 0x24
        private Quaternion _localRot; // 0x30

        // Properties
        public Transform fakeParent { get; private set; }
        /// <summary>
        /// Stored offset exposed read-only; change it through SetLocalPosRot or
        /// RecalculateLocalPosition.
        /// </summary>
        public Vector3 localPosition => _localPos; // 0x20CEDD8
        public Quaternion localRotation => _localRot; // 0x20CEE00

        // Methods

        // RVA: 0x20CEE48 Offset: 0x20CEE48 VA: 0x20CEE48
        public void RecalculateLocalPosition()
        {
            _localPos = fakeParent.InverseTransformPoint(transform.position);
            _localRot = Quaternion.Inverse(fakeParent.rotation) * transform.rotation;
        }

        // RVA: 0x20CEEF4 Offset: 0x20CEEF4 VA: 0x20CEEF4
        private void OnDisable() => fakeParent = null;

        // RVA: 0x20CEF58 Offset: 0x20CEF58 VA: 0x20CEF58
        public void SetLocalPosRot(Vector3 pos, Quaternion rotation)
        {
            _localPos = pos;
            _localRot = rotation;
        }

        // RVA: 0x20CF03C Offset: 0x20CF03C VA: 0x20CF03C
        public void SetFakeParent(Transform fp, UpdateType ut = UpdateType.UPDATE)
        {
            fakeParent = fp;
            updateType = ut;
            // No parent releases the child where it is.
            if (fp) RecalculateLocalPosition();
        }

        // RVA: 0x20CEF6C Offset: 0x20CEF6C VA: 0x20CEF6C
        public void ApplyPositionFromParent()
        {
            if (!fakeParent) return;
            transform.SetPositionAndRotation(fakeParent.TransformPoint(_localPos), fakeParent.rotation * _localRot);
        }

        // RVA: 0x20CF070 Offset: 0x20CF070 VA: 0x20CF070
        private void FixedUpdate() { if (updateType == UpdateType.FIXED) ApplyPositionFromParent(); }

        // RVA: 0x20CF084 Offset: 0x20CF084 VA: 0x20CF084
        private void Update() { if (updateType == UpdateType.UPDATE) ApplyPositionFromParent(); }

        // RVA: 0x20CF094 Offset: 0x20CF094 VA: 0x20CF094
        private void LateUpdate() { if (updateType == UpdateType.LATE) ApplyPositionFromParent(); }

        // Nested Types

        public enum UpdateType
        {
            /// <summary>
            /// Selects the callback that applies the parent's pose: Update, FixedUpdate or
            /// LateUpdate.
            /// </summary>
            UPDATE = 0,
            FIXED = 1,
            /// <summary>
            /// LATE runs after the parent's own Update movement, so that frame's motion is picked
            /// up.
            /// </summary>
            LATE = 2
        }
    }
}
