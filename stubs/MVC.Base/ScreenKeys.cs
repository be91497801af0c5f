// Stand-in for the maker's MVC framework screen keys (MVC.Base.Runtime.Signals): the screens named by key.
namespace MVC.Base.Runtime.Signals
{
    public enum Key
    {
        None,
        TitleScreen
    }
}
