// Stand-in for the maker's MVC framework pool contract (MVC.Base.Runtime.Abstract.Function): what a pooled object is told.
namespace MVC.Base.Runtime.Abstract.Function
{
    public interface IPoolable
    {
        string PoolKey { get; set; }
        void OnGetFromPool();
        void OnReturnFromPool();
    }
}
