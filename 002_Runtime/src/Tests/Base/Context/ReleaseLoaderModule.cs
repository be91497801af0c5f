using DBSCAN;
using MVC.Base.Runtime.Concrete.Context;
using strange.extensions.command.impl;
using strange.extensions.signal.impl;

namespace Tests.Base.Context
{
    /// <summary>
    /// The loader screen's UI module as a test context maps it.
    /// </summary>
    public static class UIModules
    {
        public static class ReleaseLoaderModule
        {
            public static MVCContext mappedContext;

            public static void Map(MVCContext context) => mappedContext = context;
        }
    }

    /// <summary>
    /// Dispatched when the loader scene starts loading.
    /// </summary>
    public class SceneLoadingSignalCommand : Signal
    {
    }

    public class ReleaseLoaderSceneLoadedCommand : Command
    {
    }

    /// <summary>
    /// A screen release command that can carry custom clustering operands for tracking.
    /// </summary>
    public class ReleaseScreenSignalCommand : Command
    {
        public DBSCANOperands<int> trackingOperands;

        public void PrepareCustomTracking(DBSCANOperands<int> operands) => trackingOperands = operands;
    }

    public static class CommandBinderExt
    {
        /// <summary>
        /// Binds a command to a signal of its own, for commands bound without a signal type.
        /// </summary>
        public static CommandBinding Bind<TCommand>(this CommandBinder commandBinder) where TCommand : Command
        {
            return commandBinder.Bind(new Signal());
        }
    }
}
