// Stand-in for the maker's MVC framework UI context (MVC.Base.Runtime.Concrete.Context): a context for a scene of screens.
namespace MVC.Base.Runtime.Concrete.Context
{
    public class BaseUIContext : MVCContext
    {
    }
}
