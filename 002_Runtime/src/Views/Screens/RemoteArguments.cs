namespace Runtime.Views.Screens
{
    /// <summary>
    /// The remotely tuned values the screens read, at their defaults.
    /// </summary>
    public static class RemoteArguments
    {
        /// <summary>
        /// 1 shows the plane and nuke buttons, 2 the nuke only, 3 and 4 the drop box.
        /// </summary>
        public static int SelectedSpecialItemAb = 1;
        public static float SpecialItemGiftInterval = 60f;
    }
}
