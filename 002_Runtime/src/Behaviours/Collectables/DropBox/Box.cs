using System.Linq;
using MVC.Base.Runtime.Abstract.Controller;
using Runtime.Data.ValueObject;
using Runtime.Entity.Buildings.Special;
using Runtime.Model.RuntimeBuildingModel;

namespace Runtime.Behaviours.Collectables.DropBox
{
    /// <summary>
    /// A drop box on the field, with the money it gives and the index of the building it stands for.
    /// </summary>
    public class Box : DropBoxBuildingMono
    {
        private IMVCFunctionBinder _functionBinder;
        private IRuntimeBuildingModel _runtimeBuildingModel;
        private int _money;
        private int _index;

        public void Init(IMVCFunctionBinder functionBinder, int money, IRuntimeBuildingModel runtimeBuildingModel, int index)
        {
            _functionBinder = functionBinder;
            _money = money;
            _runtimeBuildingModel = runtimeBuildingModel;
            _index = index;
            // The box stands for the index-th currency holder among the buildings.
            SetVo(runtimeBuildingModel.AllBuildings.OfType<CurrencyHolderBuildingVo>().ElementAt(index));
        }

        public void ReturnToPool()
        {
            OnReturnFromPool();
            gameObject.SetActive(false);
        }
    }
}
