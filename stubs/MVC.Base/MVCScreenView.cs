// Stand-in for the maker's MVC framework screen view (MVC.Base.Runtime.Abstract.View): a view that is one screen of the UI.
namespace MVC.Base.Runtime.Abstract.View
{
    public class MVCScreenView : MVCView
    {
    }
}
