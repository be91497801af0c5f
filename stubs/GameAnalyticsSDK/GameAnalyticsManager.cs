// Stand-in for the GameAnalytics SDK manager (GameAnalyticsSDK): the counters the game adds to, kept as plain state.
namespace GameAnalyticsSDK
{
    public class GameAnalyticsManager
    {
        public static GameAnalyticsManager Instance { get; } = new GameAnalyticsManager();

        public int AdConversionGold;
    }
}
