/*
 * Exposes two groups of strange signals as static singletons. One group has plain level and stage
 * events, and the other's level events carry a ChestTBSSubActionType, so dispatchers and listeners
 * share the same Signal objects without injection.
 */
using Runtime.Model.InAppChest;
using strange.extensions.signal.impl;

namespace Runtime.Signals
{
    /// <summary>
    /// Level progress sent to the mail campaign and in-app chest features.
    /// </summary>
    public static class MediatorSignals
    {
        /// <summary>
        /// These fields are readonly and created with the type, so every caller reaches the same
        /// signal objects.
        /// </summary>
        public static readonly MailCampaignSignals InGameMailCampaignSignals = new MailCampaignSignals();
        public static readonly ChestSignals InAppChestSignals = new ChestSignals();

        public class MailCampaignSignals
        {
            public readonly Signal LevelEntered = new Signal();
            public readonly Signal LevelCompleted = new Signal();
            public readonly Signal StageCompleted = new Signal();
        }

        public class ChestSignals
        {
            public readonly Signal<ChestTBSSubActionType> LevelEntered = new Signal<ChestTBSSubActionType>();
            public readonly Signal<ChestTBSSubActionType> LevelCompleted = new Signal<ChestTBSSubActionType>();
        }
    }
}
