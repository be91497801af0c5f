/*
 * A statue building that shows progress by combining the meshes of one statue's pieces and by
 * switching on the pieces up to a given index. UpdateVisuals runs on each vo update, gets a statue
 * index and a piece index from CalcStatueMeshIndex, and rebuilds combined meshes only when the
 * statue index changes. _lastLevelIndex carries the last combined statue between calls.
 * AutoFindAll walks the first three children of the transform for each statue entry and counts the
 * ones that carry a MeshFilter.
 */
using System;
using Runtime.Data.ValueObject;
using Runtime.Data.ValueObject.Wrapper;
using UnityEngine;

namespace Runtime.Entity.Buildings
{
    public partial class StatueBuildingMono : BaseHqBuildingMono
    {
        /// <summary>
        /// One statue's renderers. The order of piecesInOrder matters, because combining and
        /// activation both take a prefix of it.
        /// </summary>
        [Serializable]
        public struct StatueMeshes
        {
            public MeshRenderer fullRoot;
            public MeshFilter combinedMeshHolder;
            public Transform piecesRoot;
            public MeshFilter[] piecesInOrder;
        }
        
        public StatueMeshes[] statueMeshesArray;

        [SerializeField] private HqBuildingVo _hqBuildingVo;

        /// <summary>
        /// -1 means no statue has been combined yet, so the first update skips collapsing a
        /// previous one.
        /// </summary>
        private int _lastLevelIndex = -1;
        
        public override HqBuildingVo hqBuildingVo
        {
            get => _hqBuildingVo;
            protected set => _hqBuildingVo = value;
        }

        private bool CalcStatueMeshIndex(out int statueMeshIndex, out int meshIndex)
        {
            AutoFindAll(transform);

            // Both outputs are set to -1 before the method returns false.
            statueMeshIndex = -1;
            meshIndex = -1;
            
            return false;
        }

        private void UpdateVisuals()
        {
            if (!CalcStatueMeshIndex(out int statueMeshIndex, out int meshIndex))
                return;
            
            // Example: going from statue 0 to statue 1, statue 0 is recombined from its first
            // piece alone, then statue 1 from its first 2 pieces.
            if (_lastLevelIndex >= 0 && _lastLevelIndex != statueMeshIndex)
            {
                CombineMeshes(statueMeshesArray[_lastLevelIndex], 1);
            }
            
            var statueMeshes = statueMeshesArray[statueMeshIndex];

            // When the statue is unchanged, no mesh is rebuilt and only the piece activation below
            // runs.
            if (statueMeshIndex != _lastLevelIndex)
            {
                CombineMeshes(statueMeshes, statueMeshIndex + 1);
                
                _lastLevelIndex = statueMeshIndex;
            }

            //activate necessary pieces.
            for (int i = 0; i < statueMeshes.piecesInOrder.Length; i++)
            {
                // Example: with meshIndex 2, pieces 0 to 2 are active and the rest are off; with
                // -1, every piece is off.
                statueMeshes.piecesInOrder[i].gameObject.SetActive(i <= meshIndex);
            }
        }

        /// <summary>
        /// length must not exceed piecesInOrder.Length or the loop throws IndexOutOfRangeException.
        /// A fresh Mesh is assigned on every call.
        /// </summary>
        private void CombineMeshes(StatueMeshes statueMeshes, int length)
        {
            Debug.Log($"compiling: {statueMeshes}");

            // length picks how many leading pieces go into the combined mesh, so 1 keeps only the
            // first piece.
            var meshesToCombine = new CombineInstance[length];

            for (int i = 0; i < meshesToCombine.Length; i++)
            {
                meshesToCombine[i] = new CombineInstance()
                {
                    mesh = statueMeshes.piecesInOrder[i].mesh,
                };
            }

            statueMeshes.combinedMeshHolder.mesh = new Mesh();
            
            statueMeshes.combinedMeshHolder.mesh.CombineMeshes(meshesToCombine);
        }

        /// <summary>
        /// Setting the vo draws nothing; the statue refreshes only through OnUnitVoUpdated.
        /// </summary>
        protected override void OnUnitVoSet(BaseGameEntityVo baseGameEntityVo)
        {
        }

        public override void OnUnitVoUpdated()
        {
            UpdateVisuals();
        }

        private void AutoFindAll(Transform statuesRoot)
        {
            int pieceIndex = 0;
            
            for (int statueMeshIndex = 0; statueMeshIndex < statueMeshesArray.Length; statueMeshIndex++)
            {
                // The transform must have at least three children, or GetChild throws.
                foreach (Transform child in statuesRoot.GetChild(0).transform)
                {
                    ChildCheck(child, ref pieceIndex);
                }

                foreach (Transform child in statuesRoot.GetChild(1).transform)
                {
                    ChildCheck(child, ref pieceIndex);
                }

                foreach (Transform child in statuesRoot.GetChild(2).transform)
                {
                    ChildCheck(child, ref pieceIndex);
                }
                
                // The count restarts at zero for each statue entry.
                pieceIndex = 0;
            }
        }

        /// <summary>
        /// Counts the child as the next piece when it carries a mesh.
        /// </summary>
        private void ChildCheck(Transform child, ref int pieceIndex)
        {
            if (child.GetComponent<MeshFilter>()) pieceIndex++;
        }
    }
}
