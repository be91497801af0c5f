/// <summary>
/// Device flags for the notch layouts; this player is neither iPhone.
/// </summary>
public class FlagManager
{
    public static readonly FlagManager instance = new FlagManager();

    public bool isIPhoneXs;
    public bool isIPhoneX;
}
