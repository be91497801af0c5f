/*
 * Groups the mount signals: parameterless attach and detach requests, their notifications carrying
 * a BaseMount, and purchase and kill events.
 */
using Runtime.Entity.Mounts;
using strange.extensions.signal.impl;

namespace Runtime.Signals
{
    public class MountSignals
    {
        /// <summary>
        /// The requests act on the current player mount; the On... pair below reports which
        /// BaseMount was actually attached or detached.
        /// </summary>
        public readonly Signal AttachCurrentPlayerMount = new Signal();
        public readonly Signal DetachCurrentPlayerMount = new Signal();
        public readonly Signal<BaseMount> OnAttachCurrentPlayerMount = new Signal<BaseMount>();
        public readonly Signal<BaseMount> OnDetachCurrentPlayerMount = new Signal<BaseMount>();
        public readonly Signal OnMountPurchased = new Signal();
        public readonly Signal<BaseMount> OnMountKilled = new Signal<BaseMount>();
        /// <summary>
        /// Answered by the HQ with the airport nearest to the returning plane.
        /// </summary>
        public System.Func<Runtime.Entity.Buildings.AirportHqBuildingMono> OnGetNearHqMount;

    }
}
