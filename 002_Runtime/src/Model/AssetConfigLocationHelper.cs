using System;

namespace Runtime.Model
{
    public static class AssetConfigLocationHelper
    {
        /// <summary>
        /// A config asset is named after its class and lies in the config folder.
        /// </summary>
        public static string GetAssetConfigPath(Type configType) => DataKey.ResourceConfigBasePath + "/" + configType.Name;
    }
}
