/*
 * A staging area where units stand on a grid with maxWidth slots per row. GetStandPointFor turns
 * an index into a column and a row. GetWorldStandPointFor moves that cell into world space from
 * dots[0], shifted by unitOffset and startOffset and scaled by unitOffset, and the gizmos draw the
 * same points. Push raises the stored count, which resizes and places a Shapes rectangle around
 * the occupied rows.
 */
using System;
using Runtime.Data.ValueObject;
using Runtime.Data.ValueObject.Wrapper;
using Runtime.Extensions;
using Shapes;
using UnityEngine;

namespace Runtime.Entity.Buildings
{
    public class UnitStackingHqBuildingMono : BaseHqBuildingMono
    {
        /// <summary>
        /// dots[0] anchors the grid, and dots[maxWidth - 1] sets the area width, so the array needs
        /// at least maxWidth entries.
        /// </summary>
        [SerializeField] private Transform[] dots;

        public Vector2 unitOffset;
        public Vector2 startOffset;

        public int maxWidth = 5;
        public float slotWidth = 1;
        public float slotHeight = 1;

        [SerializeField] private int gizmosUnitCount = 9;
        
        [SerializeField] public UnitStackBuildingVo unitStackBuildingVo;
        [SerializeField] private Rectangle rectangle;
        
        public override HqBuildingVo hqBuildingVo
        {
            get => unitStackBuildingVo;
            protected set => unitStackBuildingVo = (UnitStackBuildingVo)value;
        }

        private void UpdateAreaShader(int unitCount)
        {
            // x is the column the next unit would take, for example 2 when the count is 7 and
            // maxWidth is 5.
            int x = (int)GetStandPointFor(unitCount).x;

            // A count of 0 or 1 forces column 0.
            if (unitCount <= 1)
            {
                x = 0;
            }
            
            // Height grows 0.25 per full row. Example: 7 units with maxWidth 5 gives int(1.4) = 1,
            // so the height is 1.25; 4 units gives 1.
            rectangle.Height = (.25f * (int)(unitCount / (float)maxWidth)) + 1;
            rectangle.Width = Mathf.Abs(dots[maxWidth - 1].position.x - unitOffset.x + ( x * unitOffset.x) + startOffset.x);
            rectangle.Thickness = 0.05f;
            rectangle.ShowCornerOutline = false;
            rectangle.RenderType = RenderType.Opaque;
            rectangle.CornerRadius = 0.05f;
            rectangle.Type = Rectangle.RectangleType.RoundedSolid;

            // The rectangle sits one unitOffset.x left of the first dot and 0.1 below it.
            rectangle.transform.position = dots[0].position + new Vector3(-unitOffset.x, -0.1f);
        }
        
        protected override void OnUnitVoSet(BaseGameEntityVo baseGameEntityVo)
        {
            unitStackBuildingVo = (UnitStackBuildingVo)baseGameEntityVo;
        }

        public override void OnUnitVoUpdated()
        {
            UpdateAreaShader(unitStackBuildingVo.currentCount);
        }

        /// <summary>
        /// Full means the stored count has reached the maximum the caller passes in.
        /// </summary>
        public bool IsFull(int maxCount) => unitStackBuildingVo.currentCount >= maxCount;

        /// <summary>
        /// A soldier, by id, joins the stack standing here.
        /// </summary>
        public void Push(string unitId)
        {
            unitStackBuildingVo.currentCount++;
            OnUnitVoUpdated();
        }

        /// <summary>
        /// Integer division gives the row and the remainder the column. Example: index 7 with
        /// maxWidth 5 is column 2, row 1. A maxWidth of 0 throws DivideByZeroException.
        /// </summary>
        public Vector3 GetStandPointFor(int index)
        {
            return new Vector2()
            {
                x = index % maxWidth,
                y = index / maxWidth
            };
        }
        
        /// <summary>
        /// The world position of a stand point, on the same grid the gizmos draw.
        /// </summary>
        public Vector3 GetWorldStandPointFor(int index) =>
            dots[0].position + unitOffset.As3D() + startOffset.As3D() + Vector3.Scale(GetStandPointFor(index).As2D().As3D(), unitOffset.As3D());

        private void OnDrawGizmos()
        {
            for (int i = 0; i < gizmosUnitCount; i++)
            {
                // Draws the first gizmosUnitCount stand points as radius-1 spheres, using the same
                // formula as GetWorldStandPointFor.
                Gizmos.DrawWireSphere(dots[0].position + unitOffset.As3D() 
                                      + startOffset.As3D() + Vector3.Scale(GetStandPointFor(i).As2D().As3D(), unitOffset.As3D()), 1);
            }
        }
    }
}
