/*
 * Fixed parameter keys for analytics events, exposed as compile-time string constants so every
 * caller spells a key the same way. Each constant's value, not its name, is the key.
 */
using UnityEngine;

namespace Garnodor
{
    public static class AnalyticsReservedFields
    {
        public const string TIME = "time";
        public const string TYPE = "type";
        /// <summary>
        /// The key is the short form "sid", not the spelled-out constant name.
        /// </summary>
        public const string SESSION_ID = "sid";
        public const string APP_IDENTIFIER = "app_id";
        /// <summary>
        /// Three separate OS-related keys exist: "os", "os_version" and "operating_system". The
        /// last belongs to OPERATING_SYSTEM_VERSION, so choose a constant by its value.
        /// </summary>
        public const string OPERATING_SYSTEM = "os";
        public const string APP_VERSION = "version";
        public const string OS_VERSION = "os_version";
        public const string SCREEN_NAME = "screen_name";
        /// <summary>
        /// UDID and IDFA are distinct keys and do not share a value.
        /// </summary>
        public const string UDID = "udid";
        public const string IDFA = "idfa";
        public const string BUTTON_NAME = "button";
        public const string PRICE = "price";
        public const string RECEIPT = "receipt";
        public const string CURRENCY = "currency";
        public const string SKU = "sku";
        public const string PURCHASE_SOURCE = "purchase_source";
        public const string AD_TYPE = "ad_type";
        public const string AD_SOURCE = "ad_source";
        public const string AD_UNIT = "ad_unit";
        public const string AD_NETWORK = "ad_network";
        public const string AD_REVENUE = "ad_revenue";
        public const string LEVEL_ID = "level_id";
        public const string REPLAY = "replay";
        public const string RETENTION_DAY = "retention_day";
        public const string LEVEL_DURATION = "level_duration";
        /// <summary>
        /// GENUINE_CHECK and GENUINE are two different keys, "genuine_check" and "genuine".
        /// </summary>
        public const string GENUINE_CHECK = "genuine_check";
        public const string GENUINE = "genuine";
        public const string INSTALLER = "installer";
        public const string DEVICE_MODEL = "device_model";
        public const string OPERATING_SYSTEM_VERSION = "operating_system";
        public const string GRAPHICS_MEMORY = "graphics_memory";
        public const string CPU_FREQUENCY = "cpu_frequency";
        public const string BATTERY_LEVEL = "battery_level";
    }
}
