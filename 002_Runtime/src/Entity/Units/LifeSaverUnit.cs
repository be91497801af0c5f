/*
 * Moves a two-carrier stretcher team by easing each carrier a share of the remaining gap every
 * frame. MoveTo only stores the points; Update handles movement, facing and animation, and raises
 * isFree on arrival, using the CharacterController's radius as the threshold.
 */
using Runtime.Extensions;
using Runtime.Manager;
using UnityEngine;
using UnityEngine.AI;

namespace Runtime.Entity.Units
{
    public class LifeSaverUnit : BaseUnitMono
    {
        private static readonly int IsWalking = Animator.StringToHash("isWalking");

        [SerializeField] private Animator unitFront, unitBack;
        [SerializeField] public Transform stretcherTransform;
        [SerializeField] private CharacterController _characterController;
        public bool isFree = true;
        public bool isAssignedToTheTask;
        public bool isMovable;
        [SerializeField] public Animations.FakeChild fakeChild;
        public float speed = 5f;
        private Vector3 _currentDest;
        private Vector3 _lookAtDest;

        public void MoveTo(Vector3 point,Vector3 lookAtDest)
        {
            _currentDest = point;
            _lookAtDest = lookAtDest;
        }

        /// <summary>
        /// Using the destination as the look point lets arrival finish the task in Update.
        /// </summary>
        public void MoveTo(Vector3 point)
        {
            MoveTo(point,point);
        }

        /// <summary>
        /// Heads for the point, facing it; true once the unit has arrived there.
        /// </summary>
        public bool MoveToPoint(Vector3 point)
        {
            // Returns isFree unchanged, so callers poll it across frames.
            MoveTo(point, point);
            return isFree;
        }
        
        // Update is called once per frame
        void Update()
        {
            // The controller is off while the transforms move, and only its radius is read.
            if (_characterController.enabled)
                _characterController.enabled = false;

            // At speed 5 and 60 fps, the front closes about 9% of the gap per frame and the back
            // about 8.3%, so the front leads.
            unitFront.transform.position = Vector3.Lerp(unitFront.transform.position,_currentDest,Time.deltaTime * speed * 1.1f);
            unitBack.transform.position = Vector3.Lerp(unitBack.transform.position,_currentDest,Time.deltaTime * speed);
            
            //note that when the unit is at its destination we stop walking/animating
            bool reached = Vector3.Distance(unitFront.transform.position, _currentDest) <= _characterController.radius;
            if (reached && !isFree)
            {
                if (Vector3.Distance(unitBack.transform.position, _currentDest) < _characterController.radius * 1.1f)
                {
                    // A look point more than a radius away turns both carriers toward it;
                    // otherwise the task ends.
                    if (Vector3.Distance(unitFront.transform.position, _lookAtDest) >= _characterController.radius)
                    {
                        unitFront.transform.LookAt(_lookAtDest.WithY(unitFront.transform.position.y));
                        unitBack.transform.LookAt(_lookAtDest.WithY(unitBack.transform.position.y));                
                    }
                    else
                    {
                        isFree = true;
                        unitFront.SetBool(IsWalking, false);
                        unitBack.SetBool(IsWalking, false);
                        unitBack.transform.forward = new Vector3(1, 0, 1);
                        unitFront.transform.forward = new Vector3(1, 0, 1);
                    }
                }
                else
                {
                    //look at the direction of the travel b4 changing the target
                    unitBack.transform.LookAt(_lookAtDest.WithY(unitBack.transform.position.y));
                    unitFront.transform.LookAt(_lookAtDest.WithY(unitFront.transform.position.y));
                }

            }
            else
            {
                var distBackOffset = Vector3.Distance(unitBack.transform.position, _currentDest) / 30;
                var distFront = Vector3.Distance(unitFront.transform.position, _currentDest) / 30;
                // The division by 30 cancels, so walking means being at least a radius from the
                // destination.
                unitBack.SetBool(IsWalking, distBackOffset >= _characterController.radius / 30);
                unitFront.SetBool(IsWalking, distFront >= _characterController.radius / 30);
                if(!isFree)
                    unitBack.transform.LookAt(unitFront.transform.position.WithY(unitBack.transform.position.y));
                // At 30 or more units away, the front faces the look point; at 15 units it faces
                // the midpoint; close in, it faces the destination.
                unitFront.transform.LookAt(Vector3.Lerp(_currentDest.WithY(unitFront.transform.position.y), _lookAtDest.WithY(unitFront.transform.position.y),distFront));
            }

            _characterController.enabled = true;
        }
    }
}
