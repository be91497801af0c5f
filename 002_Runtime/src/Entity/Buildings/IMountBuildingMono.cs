using System.Collections.Generic;

namespace Runtime.Entity.Buildings
{
    /// <summary>
    /// A building holding weapon mounts: its mounts, whether it fires, how often and how hard.
    /// </summary>
    public interface IMountBuildingMono
    {
        List<object> LocalMountVoList { get; }
        bool Enabled { get; set; }
        List<FireFrequencyVo> FireFrequencies { get; }
        float FireFrequency { get; }
        int Damage { get; }
        void OnMountUpgradeApplyDispatchUpdate();
    }

    public class FireFrequencyVo
    {
        public float fireRate;
    }

    /// <summary>
    /// One weapon mount; ApplyDispatchUpdate marks it as fired so the next one is upgraded.
    /// </summary>
    public class MountVo
    {
        public string MountId;
        public bool IsAttackingOnce;
        public int Damage;

        public void ApplyDispatchUpdate() => IsAttackingOnce = true;
    }
}
