/*
 * String keys for the game's screens and HUD elements, gathered as constants so every caller uses
 * one spelling. Each value is exactly its field name; because they are const, the strings are
 * copied into calling code at compile time, so a changed value only reaches callers once they are
 * rebuilt.
 */
namespace Runtime.Constants
{
    public static class GameScreens
    {
        public const string Joystick = "Joystick";
        public const string ChargeButton = "ChargeButton";
        public const string PlayerHealthBar = "PlayerHealthBar";
        public const string RankUpgradeProgress = "RankUpgradeProgress";
        public const string PlayerCurrency = "PlayerCurrency";
        public const string RankUpgraded = "RankUpgraded";
        public const string WarProgress = "WarProgress";
        public const string Fade = "Fade";
        public const string SpecialItemProgress = "SpecialItemProgress";
        public const string LocationIndicator = "LocationIndicator";
        public const string PlaneBomb = "PlaneBomb";
        public const string CaptureEnemyFlagHint = "CaptureEnemyFlagHint";
        public const string RateUs = "RateUs";
        public const string Settings = "Settings";
        public const string AirSupportRequest = "AirSupportRequest";
    }
}
