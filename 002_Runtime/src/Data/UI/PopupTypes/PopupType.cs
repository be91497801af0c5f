/*
 * Popup kinds; main is the zero value, so it is the default.
 */
namespace Runtime.Data.UI.PopupTypes
{
    public enum PopupType
    {
        main,
        Coin
    }
}
