// Stand-in for Cinemachine: virtual cameras, their noise stage, impulse sources and brains, as state; nothing is filmed.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineComponentBase
    {
    }

    public class CinemachineBasicMultiChannelPerlin : CinemachineComponentBase
    {
        public float m_AmplitudeGain;
    }

    public class CinemachineVirtualCamera : MonoBehaviour
    {
        private readonly List<CinemachineComponentBase> _stages = new List<CinemachineComponentBase>();

        [field: SerializeField] public Transform Follow { get; set; }
        [field: SerializeField] public Transform LookAt { get; set; }
        [field: SerializeField] public int Priority { get; set; } = 10;

        /// <summary>The pipeline stage of that type, made on first use.</summary>
        public T GetCinemachineComponent<T>() where T : CinemachineComponentBase, new()
        {
            var stage = _stages.OfType<T>().FirstOrDefault();
            if (stage == null) _stages.Add(stage = new T());
            return stage;
        }
    }

    public class CinemachineImpulseSource : MonoBehaviour
    {
    }

    /// <summary>Sits on the camera that shows the live virtual camera.</summary>
    public class CinemachineBrain : MonoBehaviour
    {
    }

    public sealed class CinemachineCore
    {
        public static CinemachineCore Instance { get; } = new CinemachineCore();

        public CinemachineBrain GetActiveBrain(int index) =>
            Object.FindObjectsOfType<CinemachineBrain>().Where(b => b.isActiveAndEnabled).ElementAtOrDefault(index);
    }
}
