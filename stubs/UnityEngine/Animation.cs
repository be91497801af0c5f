// Stand-in for Unity animation: Animator (parameters read back), legacy Animation (which clip plays), clips, controllers,
// overrides, StateMachineBehaviour, curve and IK types; nothing is animated.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode
    {
        Once = 1,
        Loop = 2
    }

    public enum QueueMode
    {
        CompleteOthers = 0
    }

    public enum PlayMode
    {
    }

    public enum AvatarIKGoal
    {
    }

    public class AnimationClip : Object
    {
        [field: SerializeField] public WrapMode wrapMode { get; set; }
    }

    public class RuntimeAnimatorController : Object
    {
        [field: SerializeField] public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
    }

    /// <summary>Keeps the clip overrides applied to it, so GetOverrides reads them back.</summary>
    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        private readonly Dictionary<AnimationClip, AnimationClip> _overrides = new Dictionary<AnimationClip, AnimationClip>();

        public int overridesCount => animationClips.Length;

        public void GetOverrides(List<KeyValuePair<AnimationClip, AnimationClip>> overrides)
        {
            overrides.Clear();
            foreach (var clip in animationClips)
                overrides.Add(new KeyValuePair<AnimationClip, AnimationClip>(clip, _overrides.TryGetValue(clip, out var o) ? o : null));
        }

        public void ApplyOverrides(IList<KeyValuePair<AnimationClip, AnimationClip>> overrides)
        {
            foreach (var pair in overrides) _overrides[pair.Key] = pair.Value;
        }
    }

    /// <summary>Keeps its parameters, so they read back.</summary>
    public class Animator : Behaviour
    {
        private readonly Dictionary<int, object> _parameters = new Dictionary<int, object>();

        [field: SerializeField] public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        /// <summary>
        /// Uses string.GetHashCode, which .NET may vary from one run to the next, unlike Unity's
        /// hash, which stays the same across runs.
        /// </summary>
        public static int StringToHash(string name) => name.GetHashCode();

        public void SetBool(int id, bool value) => _parameters[id] = value;
        public bool GetBool(int id) => _parameters.TryGetValue(id, out var value) && (bool)value;
        public void SetFloat(string name, float value) => SetFloat(StringToHash(name), value);
        public void SetFloat(int id, float value) => _parameters[id] = value;

        /// <summary>
        /// Ignores the state hash; no state changes, unlike Unity.
        /// </summary>
        public void Play(int stateNameHash)
        {
        }
    }

    /// <summary>Legacy Animation: holds the clips by name and which one is playing.</summary>
    public class Animation : Behaviour
    {
        private readonly Dictionary<string, AnimationClip> _clips = new Dictionary<string, AnimationClip>();
        private string _playing;

        public void AddClip(AnimationClip clip, string newName) => _clips[newName] = clip;

        public void RemoveClip(string clipName)
        {
            _clips.Remove(clipName);
            if (_playing == clipName) _playing = null;
        }

        public void Play(string animation)
        {
            if (_clips.ContainsKey(animation)) _playing = animation;
        }

        public bool IsPlaying(string name) => _playing == name;

        /// <summary>
        /// Acts as Play at once, ignoring fadeLength, mode and queue, whereas Unity fades and waits
        /// for the other clips to finish first.
        /// </summary>
        public void CrossFadeQueued(string animation, float fadeLength, PlayMode mode, QueueMode queue) => Play(animation);
    }

    public class StateMachineBehaviour : ScriptableObject
    {
    }

    public struct Keyframe
    {
    }

    [System.Serializable]
    public class AnimationCurve
    {
    }
}
