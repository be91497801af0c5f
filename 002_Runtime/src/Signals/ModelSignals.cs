using System.Collections.Generic;
using Runtime.Data.ValueObject;
using Runtime.Enums;
using strange.extensions.signal.impl;

namespace Runtime.Signals
{
	/// <summary>
	/// Model change notifications. Each collection has loaded, added, removed and updated signals,
	/// so a view can build once and then apply changes.
	/// </summary>
	public class ModelSignals
	{
		public readonly Signal<List<UnitVo>> OnUnitsLoaded = new Signal<List<UnitVo>>();
		public readonly Signal<UnitVo> OnUnitAdded = new Signal<UnitVo>();
		public readonly Signal<UnitVo> OnUnitRemoved = new Signal<UnitVo>();
		public readonly Signal<UnitVo> OnUnitUpdated = new Signal<UnitVo>();
        
		public readonly Signal<List<HqBuildingVo>> OnHqBuildingsLoaded = new Signal<List<HqBuildingVo>>();
		public readonly Signal<HqBuildingVo> OnHqBuildingAdded = new Signal<HqBuildingVo>();
		public readonly Signal<HqBuildingVo> OnHqBuildingRemoved = new Signal<HqBuildingVo>();
		public readonly Signal<HqBuildingVo> OnHqBuildingUpdated = new Signal<HqBuildingVo>();
		/// <summary>
		/// Kept apart from OnHqBuildingUpdated so listeners can react to level changes on their
		/// own.
		/// </summary>
		public readonly Signal<HqBuildingVo> OnHqBuildingLevelUpdated = new Signal<HqBuildingVo>();
		
		public readonly Signal<List<BuildingVo>> OnBuildingsLoaded = new Signal<List<BuildingVo>>();
		public readonly Signal<BuildingVo> OnBuildingAdded = new Signal<BuildingVo>();
		public readonly Signal<BuildingVo> OnBuildingRemoved = new Signal<BuildingVo>();
		public readonly Signal<BuildingVo> OnBuildingUpdated = new Signal<BuildingVo>();
		
		public readonly Signal<GameStatus> OnGameStatusChanged = new Signal<GameStatus>();
		public readonly Signal<PlayerCurrencyChangeArgs> OnPlayerCurrencyChanged = new Signal<PlayerCurrencyChangeArgs>();
		public readonly Signal OnPlayerCurrencyMaxCapacity = new Signal();
		public readonly Signal<StepVo> onMoneyBuildingStepCount = new Signal<StepVo>();
		public readonly Signal OnRearmNuke = new Signal();
		/// <summary>
		/// The plane's return to base: a skin shown or hidden, an HQ building to set up, the
		/// airport entity found, and a bought mount made ready again.
		/// </summary>
		public readonly Signal<Runtime.Entity.Mounts.SkinIDEnum, bool> OnLevelPurchaseSkinRenderSet = new Signal<Runtime.Entity.Mounts.SkinIDEnum, bool>();
		public readonly Signal<HqBuildingVo> OnInitHqBuildingMono = new Signal<HqBuildingVo>();
		public readonly Signal<Runtime.Entity.Buildings.AirportHqBuildingMono, Runtime.Entity.Mounts.BuildingEnumID> GetBuildingMono = new Signal<Runtime.Entity.Buildings.AirportHqBuildingMono, Runtime.Entity.Mounts.BuildingEnumID>();
		public readonly Signal<Runtime.Entity.Mounts.MountIDEnum> OnActivatePurchasedMount = new Signal<Runtime.Entity.Mounts.MountIDEnum>();
		/// <summary>
		/// The player drew from a currency building, with how many things are breaking it down.
		/// </summary>
		public readonly Signal<CurrencyHolderBuildingVo, int> OnCurrencyHolderBuildingInteracted = new Signal<CurrencyHolderBuildingVo, int>();
		/// <summary>
		/// Payload is the id of the plane unit made ready.
		/// </summary>
		public readonly Signal<string> onPlaneReady = new Signal<string>();
		
		/// <summary>
		/// newAmount is the amount after the change, not the difference; isSpend marks whether the
		/// change was a spend.
		/// </summary>
		public struct PlayerCurrencyChangeArgs
		{
			public CurrencySource currencySource;
			public CurrencyType currencyType;
			public int newAmount;
			public bool isSpend;
		}
	}
}
