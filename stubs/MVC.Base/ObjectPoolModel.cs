// Stand-in for the maker's MVC framework object pool model (MVC.Base.Runtime.Abstract.Model): the pools a context keeps.
namespace MVC.Base.Runtime.Abstract.Model
{
    public interface IObjectPoolModel
    {
        void RecursiveDisableObjectWillRemovedFromPoolQueue();
    }
}
