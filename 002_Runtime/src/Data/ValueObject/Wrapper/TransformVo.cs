/*
 * Saveable snapshot of a pose, holding position, rotation and scale in either world or local
 * space. The isLocal flag records which space was used, and ResetWithOutPosWithScale writes
 * rotation and scale back into that space.
 */
using System;
using Runtime.Utility;
using UnityEngine;

namespace Runtime.Data.ValueObject.Wrapper
{
    [Serializable]
    public struct TransformVo
    {
        /// <summary>
        /// Default value with isValid false. Because this is a struct, Empty hands back a copy, and
        /// callers can't change the shared one.
        /// </summary>
        private static TransformVo s_emptySource = new TransformVo();
        public static  TransformVo Empty => s_emptySource;
        
        /// <summary>
        /// Set only by the constructors, so a default or Empty value reads false.
        /// </summary>
        public bool                   isValid;
        public SerializableVector3    position;
        public SerializableQuaternion rotation;
        public SerializableVector3    scale;
        public bool isLocal;
        
        public TransformVo(Transform source, bool useGlobal = true)
        {
            isValid = true;
            
            // World capture stores lossyScale, which can't be written back as is;
            // ResetWithOutPosWithScale puts it into localScale.
            if (useGlobal)
            {
                position = new SerializableVector3(source.position);
                rotation = new SerializableQuaternion(source.rotation);
                scale = new SerializableVector3 (source.lossyScale);            
                isLocal = false;
            }
            else
            {
                position = new SerializableVector3(source.localPosition);
                rotation = new SerializableQuaternion(source.localRotation);
                scale = new SerializableVector3(source.localScale);            
                isLocal = true;
            }           
        }
        
        /// <summary>
        /// The values are stored unchanged either way; useGlobal only sets isLocal, which tells how
        /// they are applied later.
        /// </summary>
        public TransformVo(Vector3 pos,Quaternion rot, Vector3 scale, bool useGlobal = true)
        {
            isValid = true;
            
            if (useGlobal)
            {
                position = new SerializableVector3(pos);
                rotation = new SerializableQuaternion(rot);
                this.scale = new SerializableVector3 (scale);            
                isLocal = false;
            }
            else
            {
                position =new SerializableVector3(pos);
                rotation = new SerializableQuaternion(rot);
                this.scale  = new SerializableVector3(scale);            
                isLocal = true;
            }           
        }

        /// <summary>
        /// Applies the saved rotation and scale to the target's transform and leaves its position.
        /// </summary>
        public void ResetWithOutPosWithScale(Component target)
        {
            var targetTransform = target.transform;
            // isLocal picks local or world rotation, matching the space the values were captured
            // in.
            if (isLocal) targetTransform.localRotation = rotation;
            else targetTransform.rotation = rotation;
            // Scale always goes into localScale, even for a world capture. Under a scaled parent,
            // a world capture doesn't come back at the same size.
            targetTransform.localScale = scale;
        }
    }
}
