namespace Garnodor
{
    /// <summary>
    /// An ML experiment the player takes part in; original is the answer used when the server gives none.
    /// </summary>
    public class Experiment
    {
        /// <summary>
        /// The KPI that experiment revenue is reported under.
        /// </summary>
        public static string RevenueKPI = "ad_revenue";

        public string id;
        public bool original;
    }
}
