using System;

namespace Runtime.Signals
{
    /// <summary>
    /// Rank upgrades asked for by the client; onUpgradeComplete is raised once the upgrade is done.
    /// </summary>
    public class ForceClientSignals
    {
        public static ForceClientSignals Instance { get; } = new ForceClientSignals();

        public event Action onUpgradeComplete;

        public void UpgradeRank() => onUpgradeComplete?.Invoke();
    }
}
