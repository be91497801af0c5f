/*
 * Plain records of a level, an interstitial or a rewarded video reaching a start, success or fail
 * point. Each constructor copies its arguments straight into public fields. The level record also
 * carries elapsed seconds and a parameter dictionary, which is kept as the caller's own reference
 * rather than a copy, so later edits by the caller show through.
 */
using System.Collections.Generic;

namespace Garnodor
{
    /// <summary>
    /// Start is the zero value, so an unset State field reads as Start.
    /// </summary>
    public enum State { Start, Success, Fail }

    /// <summary>
    /// A level started, succeeded or failed, as the endpoints receive it.
    /// </summary>
    public class AnalyticsOnLevelChangeState
    {
        public int levelID;
        public State state;
        public int seconds;
        public Dictionary<string, object> parameters;

        public AnalyticsOnLevelChangeState(int levelID, State state, int seconds, Dictionary<string, object> parameters)
        {
            this.levelID = levelID;
            this.state = state;
            this.seconds = seconds;
            this.parameters = parameters;
        }
    }

    public class AnalyticsOnInterstitialChangeState
    {
        public State state;
        public string source;

        public AnalyticsOnInterstitialChangeState(State state, string source)
        {
            this.state = state;
            this.source = source;
        }
    }

    public class AnalyticsOnRewardedVideoChangeState
    {
        public State state;
        public string source;

        public AnalyticsOnRewardedVideoChangeState(State state, string source)
        {
            this.state = state;
            this.source = source;
        }
    }
}
