/*
 * Serializable record that pairs a count with an Adjust token and a Firebase token.
 * FormerlySerializedAs keeps values saved under "adJustToken".
 */
using System;
using UnityEngine;
namespace Garnodor.Editor
{
    [Serializable]
    public class EventTokenInfo
    {
        [SerializeField] public int count;
        [SerializeField][UnityEngine.Serialization.FormerlySerializedAs("adJustToken")] public string adjustToken;
        [SerializeField] public string firebaseToken;
    }
}
