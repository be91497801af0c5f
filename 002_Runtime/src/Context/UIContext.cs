using Runtime.Signals;
using MVC.Base.Runtime.Concrete.Context;

namespace Runtime.Context
{
    public class UIContext : BaseUIContext
    {
        protected override void mapBindings()
        {
            base.mapBindings();

            // Dispatched during binding, right after the base mappings, not in Launch.
            injectionBinder.GetInstance<UIInitSignal>().Dispatch();
        }

      

        public override void Launch()
        {
            base.Launch();
        }
    }
}
