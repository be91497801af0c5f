/*
 * Test UI context whose mapBindings registers the release-loader module and binds two signal
 * commands. It then fills DBSCAN operands for a release command's custom tracking and binds the
 * air-support screen mediator.
 */
using System.Collections.Generic;
using DBSCAN;
using Runtime.Views.Screens;
using Tests.Base.Context;

namespace Tests.Base.Context
{
    public class TestBaseUIContext : MVC.Base.Runtime.Concrete.Context.BaseUIContext
    {
        protected override void mapBindings()
        {
            UIModules.ReleaseLoaderModule.Map(this);
            // Once() makes this binding fire a single time and then unbind.
            commandBinder.Bind<SceneLoadingSignalCommand>().To<ReleaseLoaderSceneLoadedCommand>().Once();
            commandBinder.Bind<ReleaseScreenSignalCommand>().To<ReleaseScreenSignalCommand>();
            // The operands take the shared data structure from the DBSCAN singleton and start with
            // an empty points list.
            var operands = new DBSCANOperands<int> {queryThreshold = 20, threshold = 2};

            operands.pointsBlocks = DBSCANManager<int>.Instance.GetDataStructure();
            operands.points = new List<DataItem>();
            // This instance is built directly, not through the binder, and only receives the
            // operands.
            ReleaseScreenSignalCommand releaseCommand = new ReleaseScreenSignalCommand();
            releaseCommand.PrepareCustomTracking(operands);

            injectionBinder.Bind<AirSupportRequestScreensMediator>().To<AirSupportRequestScreensMediator>();
        }
    }
}
