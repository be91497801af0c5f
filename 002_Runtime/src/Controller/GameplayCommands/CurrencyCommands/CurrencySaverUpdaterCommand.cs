/*
 * Keeps a record, in runtime level data, of currencies lying on the ground and respawns them on
 * init. Spawn and removal signals add or remove entries keyed by each currency game object's hash
 * code. On init the listeners are attached first. The saved entries are then read, cleared and
 * respawned one by one through the SpawnUnitCurrency signal. On removal the listeners are
 * detached, while the saved entries stay in the model.
 */
using Runtime.Entity.Tags;
using Runtime.Enums;
using Runtime.Model.Level;
using Runtime.Signals;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;
using Runtime.ControllerCommand;

namespace Runtime.Controller.GameplayCommands.CurrencyCommands
{
    public class CurrencySaverUpdaterCommand : BaseUpdaterCommand
    {
        #region Injects

        
        [Inject] GameplaySignals gameplaySignals { get; set; }
        [Inject] IRuntimeLevelDataModel runtimeLevelDataModel { get; set; }

        #endregion



        #region Private Methods

        void CurrencySpawnedToGround(StackableCurrency stackableCurrency)
        {
            // Stores position, rotation and currency type under the game object's hash code, the
            // same key CurrencyRemovedFromGround uses.
            runtimeLevelDataModel.groundedDogTags.AddGroundedTag(stackableCurrency.transform.position, stackableCurrency.transform.rotation, stackableCurrency.currencyType, stackableCurrency.gameObject.GetHashCode());
        }

        void CurrencyRemovedFromGround(StackableCurrency stackableCurrency)
        {
            // Entries are keyed by the currency's game object, so each call removes at most one.
            runtimeLevelDataModel.groundedDogTags.RemoveGroundedTag(stackableCurrency.gameObject.GetHashCode());
            
        }
        
        void SpawnLastSavedCurrencies()
        {
            // The saved entries are cleared first: each respawned currency is recorded again when
            // it lands.
            var savedCurrencies = runtimeLevelDataModel.groundedDogTags.GetAllGroundedDogTags();
            runtimeLevelDataModel.groundedDogTags.ClearAll();

            // Spawns one currency per saved entry, at its saved position and rotation.
            foreach (var currency in savedCurrencies)
            {
                // The pool key is DogTag for every entry; only the currency type comes from the
                // saved data.
                gameplaySignals.SpawnUnitCurrency.Dispatch(new GameplaySignals.UnitCurrencySpawnArgs
                {
                    spawnPoint = currency.position.ToVector3(), spawnRotation = currency.rotation.ToQuaternion(),
                    poolKey = PoolKey.DogTag, currencyType = currency.currencyType
                });
            }

           
        }
        #endregion
        #region Overridden Methods

        protected override void OnInit()
        {
            gameplaySignals.CurrencySpawnedToGround.AddListener(CurrencySpawnedToGround);
            gameplaySignals.CurrencyRemovedFromGround.AddListener(CurrencyRemovedFromGround);

            // Runs after both listeners are attached, so the currencies respawned here can be
            // recorded again.
            SpawnLastSavedCurrencies();
        }
        

        protected override void OnRemove()
        {
            // Saved entries are left in runtimeLevelDataModel, so a later OnInit can respawn them.
            gameplaySignals.CurrencySpawnedToGround.RemoveListener(CurrencySpawnedToGround);
            gameplaySignals.CurrencyRemovedFromGround.RemoveListener(CurrencyRemovedFromGround);
           
        }
        


        #endregion
      
    }
}
