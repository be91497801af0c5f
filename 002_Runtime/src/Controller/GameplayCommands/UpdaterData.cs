using System.Collections.Generic;

namespace Runtime.Controller.GameplayCommands
{
    /// <summary>
    /// What an updater is started with: its data, its entity and the assets of its data.
    /// </summary>
    public class UpdaterData
    {
        public object Data;
        public object Entity;
        public readonly List<object> assets = new List<object>();

        public object GetFirstInData(string typeName) => assets.Find(asset => asset.GetType().Name == typeName);
    }
}
