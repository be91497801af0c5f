/*
 * Makes an object follow another transform as if it were its child, without reparenting it. The
 * offset is stored in the parent's space when a parent is set, and reapplied in Update,
 * FixedUpdate or LateUpdate, whichever the update type names.
 */
using UnityEngine;

namespace Runtime.Entity.Animations
{
    public class FakeChild : MonoBehaviour
    {
        public UpdateType updateType;
        private Vector3 _localPos;
        private Quaternion _localRot;

        public Transform fakeParent { get; private set; }
        public Vector3 localPosition => _localPos;
        public Quaternion localRotation => _localRot;

        public void RecalculateLocalPosition()
        {
            // Example: a parent at (0,0,10) with no rotation and a child at (1,0,10) give offset
            // (1,0,0). After the parent turns 90° about Y, ApplyPositionFromParent puts the child
            // at (0,0,9).
            _localPos = fakeParent.InverseTransformPoint(transform.position);
            _localRot = Quaternion.Inverse(fakeParent.rotation) * transform.rotation;
        }

        /// <summary>
        /// Disabling drops the link, so a re-enabled child stays put until SetFakeParent is called
        /// again.
        /// </summary>
        private void OnDisable() => fakeParent = null;

        /// <summary>
        /// Replaces the stored offset directly and ignores where the child currently is.
        /// </summary>
        public void SetLocalPosRot(Vector3 pos, Quaternion rotation)
        {
            _localPos = pos;
            _localRot = rotation;
        }

        public void SetFakeParent(Transform newFakeParent, UpdateType newUpdateType = UpdateType.UPDATE)
        {
            fakeParent = newFakeParent;
            updateType = newUpdateType;
            // No parent releases the child where it is.
            if (newFakeParent) RecalculateLocalPosition();
        }

        public void ApplyPositionFromParent()
        {
            if (!fakeParent) return;
            transform.SetPositionAndRotation(fakeParent.TransformPoint(_localPos), fakeParent.rotation * _localRot);
        }

        private void FixedUpdate() { if (updateType == UpdateType.FIXED) ApplyPositionFromParent(); }

        private void Update() { if (updateType == UpdateType.UPDATE) ApplyPositionFromParent(); }

        private void LateUpdate() { if (updateType == UpdateType.LATE) ApplyPositionFromParent(); }

        public enum UpdateType
        {
            UPDATE = 0,
            FIXED = 1,
            LATE = 2
        }
    }
}
