namespace Runtime.Controller.Popup_Ctrl
{
    public class PopupManager
    {
        /// <summary>
        /// Taps that close popup tabs are ignored until this Time.time.
        /// </summary>
        public float IgnoreCloseTabTill;
    }
}
