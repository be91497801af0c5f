using System;
using UnityEngine;
using Object = UnityEngine.Object;

#if UNITY_EDITOR
using UnityEditor;
#endif

namespace LanlerelAnimations.Utilities
{
    #region Comments
    [AddComponentMenu("")]
    public class Comment : MonoBehaviour
    {
        [Multiline]
        public string text;
    }
  
    [HelpURL("https://docs.example/documentation")]
    public class CommentB : StateMachineBehaviour
    {
        [Multiline]
        public string text;
    }
    #endregion

    [AttributeUsage(AttributeTargets.Field)]
    public class FlagAttribute : PropertyAttribute
    {
        public string enumName;
    }
}
