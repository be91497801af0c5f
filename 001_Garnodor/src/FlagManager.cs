/// <summary>
/// Device flags for the notch layouts: an iPhone XS or an iPhone X; both start false.
/// </summary>
public class FlagManager
{
    public static readonly FlagManager instance = new FlagManager();

    public bool isIPhoneXs;
    public bool isIPhoneX;
}
