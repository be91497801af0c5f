// Stand-in for the maker's MVC framework views (MVC.Base.Runtime.Abstract.View): a view registers with its context on
// Awake (or Start, if no context was there yet) so its mediators are made, and unregisters when destroyed.
using MVC.Base.Runtime.Concrete.Context;
using UnityEngine;

namespace MVC.Base.Runtime.Abstract.View
{
    public class MVCView : MonoBehaviour
    {
        private MVCContext _context;

        protected virtual void Awake() => Register();

        protected virtual void Start() => Register();

        protected virtual void OnEnable()
        {
        }

        protected virtual void OnDisable()
        {
        }

        protected virtual void OnDestroy() => _context?.RemoveView(this);

        internal void Register()
        {
            if (_context != null) return;
            _context = MVCContext.For(gameObject);
            _context?.AddView(this);
        }
    }
}
