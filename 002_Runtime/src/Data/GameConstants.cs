namespace Runtime.Data
{
    public static class GameConstants
    {
        /// <summary>
        /// Interstitials are shown only from this section index on.
        /// </summary>
        public const int AD_SECTION = 1;
    }
}
