/*
 * Compile-time constants grouped by use: animator parameter and state names, item and mount keys,
 * two physics layer indices and a default laser damage amount. Being const, the values are baked
 * into every assembly that reads them, so a change needs that code rebuilt.
 */
namespace Runtime.Constants
{
    /// <summary>
    /// Animator parameter names and other fixed strings the units use.
    /// </summary>
    public static class StringConstants
    {
        public const string ANIMATOR_IS_AIMING_KEY = "IsAiming";
        public const string ANIMATOR_IS_WALKING_KEY = "IsWalking";
        public const string HORSE_MOUNT_KEY = "HorseMount";
        public const string ANIMATOR_IDLE = "Idle";
        public const string ANIMATOR_DEAD = "Dead";
        public const string SHOOT = "Shoot";
        public const string ANIMATOR_VELOCITY_X_KEY = "VelocityX";
        public const string ANIMATOR_VELOCITY_Y_KEY = "VelocityY";
        public const string EMPTY_TEXT = "";
        public const string PFS_CREDIT_DEAL_ITEM_KEY = "CreditDealItem";
    }

    public static class LayerConstants
    {
        public const int ENEMY_LAYER = 9;
        public const int ENEMY_LASER_LAYER = 10;
    }

    public static class WorldConstants
    {
        public const int DEFAULT_TAKEN_LASER_DAMAGE = 10;
    }
}
