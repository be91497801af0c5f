/*
 * Draws an on-screen arrow that points from one tracked transform toward another. ShowPosition
 * stores the pair and the text, and can schedule a DOTween delayed call that hides the object.
 * Each LateUpdate, once both transforms are set, projects them into viewport space and eases two
 * roots toward their targets. arrowPointRoot slides horizontally to the target's screen x, while
 * arrowDirectionalRoot moves to the screen side the target is on and turns to face along the
 * projected line. Start calls Init, which caches the camera that LateUpdate relies on.
 */
using DG.Tweening;
using MVC.Base.Runtime.Abstract.View;
using Sirenix.Serialization;
using TMPro;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace Runtime.Views.Screens
{
    public class LocationIndicatorScreensView : MVCScreenView
    {
        #region Inspector Variables

        [SerializeField] private Transform arrowDirectionalRoot;
        [SerializeField] private Transform arrowPointRoot;
        [SerializeField] private TextMeshProUGUI message;
        [System.Serializable]
        public struct IndicateLocationArgs{
            public bool userPlayerIfFromIsNull;
            public Transform from;
            public Transform to;
            public float selfDestroyAfter;
            public string message;
            public bool clear;
        }
        #endregion

        #region Private Variables

        private Camera _camera;
        private Transform showPosFrom;
        private Transform showPosTo;
        private Tween _selfClose;

        #endregion


        #region Unity Functions

        protected override void Start()
        {
            base.Start();
            Init();
        }

        #endregion
        

        public void Init()
        {
            _camera = Camera.main;
        }
        public void ShowPosition(Transform from,Transform to,float selfCloseAfter=-1,string text=null)
        {
            showPosFrom = from;
            showPosTo = to;
            message.text = text;
            // A new position replaces the last one, and its self-close with it.
            _selfClose?.Kill();
            // A selfCloseAfter of zero, or the default -1, schedules nothing, so the indicator
            // stays until it is hidden elsewhere.
            if (selfCloseAfter > 0) _selfClose = DOVirtual.DelayedCall(selfCloseAfter, () => gameObject.SetActive(false));
        }

        #region Update Functions

        private void LateUpdate()
        {
            // Unity's bool test also treats destroyed transforms as missing, so the arrow freezes
            // instead of throwing.
            if(!showPosFrom || !showPosTo)
                return;
            
            // snap times deltaTime is the lerp factor: at 60 fps, 20 × 0.0167 ≈ 0.33, so each
            // frame closes about a third of the remaining gap.
            float snap = 20f;
             
            var fromPosition = _camera.WorldToViewportPoint(showPosFrom.position);
            var toPosition = _camera.WorldToViewportPoint(showPosTo.position);
       
            // The x target is half the parent width less 50, signed by which half the target is
            // in. With a width of 1000 and a target at x 0.8, Sign(-0.3) is -1, which gives 450
            // (the right edge); at x 0.2 it gives -450.
            arrowDirectionalRoot.transform.localPosition  =  Vector3.Lerp(arrowDirectionalRoot.transform.localPosition, 
                new Vector3((-arrowDirectionalRoot.parent.GetComponent<RectTransform>().sizeDelta.x / 2 + 50) * Mathf.Sign(0.5f - toPosition.x), 0, 0), Time.deltaTime * snap);
            // A negative dot means from→to runs against the camera→from direction; a left-half x
            // is then mirrored, so 0.3 becomes 0.7.
            if (Vector3.Dot((showPosTo.position - showPosFrom.position), showPosFrom.position - _camera.transform.position) < 0)
            {
                if (toPosition.x < 0.5f)
                {
                    toPosition.x= 1-toPosition.x;
                }
            }

            // Viewport x is turned into pixels and shifted by half the parent width into
            // centre-based local space: 0.75 × 1080 − 540 = 270.
            arrowPointRoot.localPosition = Vector3.Lerp(arrowPointRoot.localPosition,
                new Vector3(
                    toPosition.x * _camera.pixelWidth - arrowPointRoot.parent.GetComponent<RectTransform>().sizeDelta.x/2f, 0, 0), Time.deltaTime * snap);
            
            var dir =  showPosTo.position - showPosFrom.position;
            Vector2 start = new Vector2(fromPosition.x, fromPosition.y);
            Vector2 end = new Vector2(toPosition.x, toPosition.y);
            
            var dot = Vector3.Dot(dir, fromPosition - _camera.transform.position);
            
            if (dot < 0)
            {
                // In this branch start and end lie on a vertical line at the source's x, with
                // start on the edge opposite the target.
                if (toPosition.y > fromPosition.y)
                {
                    toPosition.y = 0;
                    fromPosition.y = 1;
                    start = new Vector2(fromPosition.x, fromPosition.y);
                    end = new Vector2(fromPosition.x,0);
                }
                else
                {
                    toPosition.y =1;
                    fromPosition.y = 0;
                    start = new Vector2(fromPosition.x, fromPosition.y);
                    end = new Vector2(fromPosition.x,1);
                }
           
                // InverseLerp clamps to 0..1; with from x 0.2 and to x 0.5 it gives
                // InverseLerp(0.2, 0.8, 0.5) = 0.5, so end sits halfway.
                end = Vector2.Lerp(start, end, Mathf.InverseLerp(fromPosition.x,1-fromPosition.x,1-toPosition.x));
            }
      
            // The angle is from up to start − end, negated for Euler z; start − end pointing
            // straight up gives no rotation.
            arrowDirectionalRoot.rotation = Quaternion.Slerp(arrowDirectionalRoot.rotation,Quaternion.Euler(new Vector3(0,0,  -Vector2.SignedAngle(start - end, Vector2.up))),  Time.deltaTime * snap);
        }
      

        #endregion

        
        
    }
}
