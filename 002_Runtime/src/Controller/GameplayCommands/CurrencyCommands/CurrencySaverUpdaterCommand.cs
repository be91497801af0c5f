using Runtime.ControllerCommand;
using Runtime.CurrencyManager;
using Runtime.CurrencyManager.Interfaces;
using Runtime.Entity.Tags;
using Runtime.Model.Level;
using Runtime.Signals;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;

namespace Runtime.Controller.GameplayCommands.CurrencyCommands
{
    public class CurrencySaverUpdaterCommand : BaseUpdaterCommand
    {
        #region Injects

        
        [Inject] GameplaySignals gameplaySignals { get; set; }
        [Inject] IRuntimeLevelDataModel runtimeLevelDataModel { get; set; }

        #endregion



        #region Private Methods

        /// <summary>
        /// Records every currency dropped on the ground so it can be restored on the next level
        /// load.
        /// </summary>
        void CurrencySpawnedToGround(StackableCurrency obj)
        {
            PersistentCurrencyData newPersistentCurrencyData = new PersistentCurrencyData();
            newPersistentCurrencyData.Value = obj.Value;
            Vector3 pos = obj.transform.position;
            newPersistentCurrencyData.Position = new SerializableVector3(pos.x,pos.y,pos.z);
            newPersistentCurrencyData.Id = obj.Id;
			newPersistentCurrencyData.Type = obj.Type;
            runtimeLevelDataModel.dynamicLevelData.persistentCurrencyData.Add(newPersistentCurrencyData);
        }

        void CurrencyRemovedFromGround(StackableCurrency obj)
        {
            PersistentCurrencyData removed = new PersistentCurrencyData();
            // When several saved entries share the same Id and Type, the last one found is
            // removed. Each call removes at most one entry.
            foreach (var dynamicLevelData in runtimeLevelDataModel.dynamicLevelData.persistentCurrencyData)
            {
                if (dynamicLevelData.Id == obj.Id && dynamicLevelData.Type == obj.Type)
                {
                    removed = dynamicLevelData;
                }
            }
            
            runtimeLevelDataModel.dynamicLevelData.persistentCurrencyData.Remove(removed);
            
        }
        
        void SpawnLastSavedCurrencies()
        {
            // Sort the list by distance from the target
            runtimeLevelDataModel.dynamicLevelData.persistentCurrencyData.Sort((a, b) => 
                Vector3.Distance(a.Position, new SerializableVector3(0,0,0)).CompareTo(Vector3.Distance(b.Position, new SerializableVector3(0,0,0))));

            // Spawns one currency per saved entry, then restores each matching bag item's position
            // and value.
            foreach (var currency in runtimeLevelDataModel.dynamicLevelData.persistentCurrencyData)
            {
                
                Spawner<StackableCurrency>.Instance.Spawn(new SerializableVector3(currency.Position.X, currency.Position.Y, currency.Position.Z));
             
                foreach (var currencyType in CurrencyManager<StackableCurrency, CurrencyBase>.Instance.GetAllCurrencyTypes)
                {
                    foreach (var typeOfCurrency in currencyType.Value.Bag)
                    {
                       // A bag item is restored only when both Id and Type match the saved entry
                       // and its Id is not among the picked currencies. A currency picked earlier
                       // therefore keeps its spawned state.
                       if (typeOfCurrency.Id == currency.Id && !CurrencyRemoverUpdaterCommand.PickedCurrencies.Contains(typeOfCurrency.Id) && typeOfCurrency.Type == currencyType.Key)
                       {
                           typeOfCurrency.transform.position = new Vector3(currency.Position.X, currency.Position.Y, currency.Position.Z);
                           typeOfCurrency.Value = currency.Value;
                       }
                    }
                }
            }

           
        }
        #endregion
        #region Overridden Methods

        protected override void OnInit()
        {
            gameplaySignals.PlayerSpawnedToGround.AddListener(CurrencySpawnedToGround);
            gameplaySignals.SellableRemoveFromGround.AddListener(CurrencyRemovedFromGround);

            // Listeners are attached before restoring, and restoring runs once during init.
            SpawnLastSavedCurrencies();
        }
        

        protected override void OnRemove()
        {
            // Detaches the same handlers attached in OnInit.
            gameplaySignals.PlayerSpawnedToGround.RemoveListener(CurrencySpawnedToGround);
            gameplaySignals.SellableRemoveFromGround.RemoveListener(CurrencyRemovedFromGround);
           
        }
        


        #endregion
      
    }
}
