/*
 * Plays a supply crate's drop and opening with Rigidbody physics and DOTween. Awake records the
 * local positions of the root and child bodies and every crate piece's transform, so later calls
 * can restore them. DropAnimation puts the bodies back, clears their motion, pushes them down and
 * collapses the pieces. OpenCrateAnim then grows the parachute and pieces back out, blends the
 * parachute shut and hides it. MakeDropped and MakeOpen only record progress, and ResetAnimation
 * restores the bodies and clears both flags.
 */
using DG.Tweening;
using Runtime.Data.UnityObject;
using Runtime.Data.ValueObject.Wrapper;
using Runtime.Manager;
using UnityEngine;

namespace Runtime.Entity.Specials
{
    public class DropBox : MonoBehaviour
    {
        [SerializeField] private Rigidbody rootBody, childBody;
        /// <summary>
        /// Indexed in step with _awakeCratePiecePos, which Awake fills once from this array.
        /// </summary>
        [SerializeField] private Rigidbody[] createPieces;
        [SerializeField] private ParticleSystem explosionParticle;
        [SerializeField] private Transform redExtra;
        [SerializeField] private SkinnedMeshRenderer parachute;
        [SerializeField] private Transform interactableRoot;


        public bool hasCompletedDropAnimation { get; private set; }
        public bool hasCompletedOpen { get; private set; }

        private Tween _parachuteCloseTween;

        private Vector3 _awakeRootPos, _awakeChildPos;
        private TransformVo[] _awakeCratePiecePos;


        [SerializeField] private CD_SoundList _cdSoundList;
        public AudioSource audioSource;

        private void Awake()
        {
            _awakeRootPos = rootBody.transform.localPosition;
            _awakeChildPos = childBody.transform.localPosition;
            _awakeCratePiecePos = new TransformVo[createPieces.Length];
            for (var i = 0; i < createPieces.Length; i++)
            {
                _awakeCratePiecePos[i] = new TransformVo(createPieces[i].transform, false);
            }
        }

        /// <summary>
        /// All tweens started here and in OpenCrateTween share duration and the OutQuart ease, so
        /// the parachute, child body and pieces finish together.
        /// </summary>
        public void OpenCrateAnim(float duration = 0.5f)
        {
            // The direction points from the root body to the child. The child is pulled back along
            // it by the parachute's current Y scale plus 0.1, for example 0.6 units when that
            // scale is 0.5.
            var dir = childBody.transform.position - rootBody.transform.position;
            dir = dir.normalized;
            var pos = childBody.position;
            pos -= dir * (parachute.transform.localScale.y + 0.1f);
            parachute.gameObject.SetActive(true);
            parachute.transform.DOScale(Vector3.one, duration).SetEase(Ease.OutQuart);
            childBody.DOMove(pos, duration).SetEase(Ease.OutQuart);
            OpenCrateTween(duration);
        }

        private void OpenCrateTween(float duration)
        {
            // 100 is the top of Unity's blend shape weight range, so the tween ends with blend
            // shape 0 fully applied.
            var endValue = 100;
            var redExtraPosition = redExtra.position;
            foreach (var piece in createPieces)
            {
                // Each piece is pushed away from redExtra by its current Y scale plus 0.1 while it
                // scales to one. After ResetPieces has flattened Y to 0, that push is 0.1 units.
                var dir = piece.transform.position - redExtraPosition;
                dir = dir.normalized;
                var pos = piece.position;
                var localScale = piece.transform.localScale;
                var localScaleY = localScale.y;
                pos += dir * (localScaleY + 0.1f);
                piece.DOMove(pos, duration).SetEase(Ease.OutQuart);
                piece.transform.DOScale(Vector3.one, duration).SetEase(Ease.OutQuart);
            }


            _parachuteCloseTween = DOTween.To(value => parachute.SetBlendShapeWeight(0, value), 0, endValue, duration).SetEase(Ease.OutQuart);
            // The parachute is hidden only once the blend has finished, so it stays visible while
            // it closes.
            _parachuteCloseTween.OnComplete(() => parachute.gameObject.SetActive(false));
        }
        /// <summary>
        /// Restores each piece's saved transform except its position, then raises it by its old Y
        /// scale and flattens Y to 0, ready to grow again in OpenCrateTween.
        /// </summary>
        private void ResetPieces()
        {
            for (var i = 0; i < _awakeCratePiecePos.Length; i++)
            {
                // The scale is read before the saved transform is applied, because that restore
                // overwrites it.
                var localScale = createPieces[i].transform.localScale;
                _awakeCratePiecePos[i].ResetWithOutPosWithScale(createPieces[i]);
                var endPos = createPieces[i].position;
                endPos.y += localScale.y;
                createPieces[i].position = endPos;
                createPieces[i].transform.localScale = new Vector3(1, 0, 1);
            }

            parachute.gameObject.SetActive(false);
        }


        public void DropAnimation()
        {
            // Velocities are zeroed so motion from an earlier drop does not carry over. Each body
            // then gets one impulse equal to Physics.gravity on top of normal falling.
            var gravity = Physics.gravity;
            rootBody.transform.localPosition = _awakeRootPos;
            rootBody.linearVelocity = Vector3.zero;
            rootBody.angularVelocity = Vector3.zero;
            rootBody.AddForce(gravity, ForceMode.Impulse);
            childBody.transform.localPosition = _awakeChildPos;
            childBody.linearVelocity = Vector3.zero;
            childBody.angularVelocity = Vector3.zero;
            childBody.AddForce(gravity, ForceMode.Impulse);
            ResetPieces();
        }

        public void MakeDropped()
        {
            hasCompletedDropAnimation = true;
            // Once the crate has landed, the root collider changes from a trigger to a solid
            // collider.
            rootBody.GetComponent<BoxCollider>().isTrigger = false;
        }

        public void MakeOpen()
        {
            hasCompletedOpen = true;
        }

        /// <summary>
        /// Only positions, rotations and flags are restored here; velocities and pieces are reset
        /// by DropAnimation.
        /// </summary>
        public void ResetAnimation()
        {
            rootBody.transform.localPosition = _awakeRootPos;
            rootBody.transform.localRotation = Quaternion.identity;
            childBody.transform.localPosition = _awakeChildPos;
            childBody.transform.localRotation = Quaternion.identity;
            hasCompletedOpen = false;
            hasCompletedDropAnimation = false;
        }
    }
}
