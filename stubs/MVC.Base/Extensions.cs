// Stand-in for the maker's MVC framework extension helpers (MVC.Base.Runtime.Extensions): collection and cast shortcuts.
using System.Collections.Generic;
using System.Linq;

namespace MVC.Base.Runtime.Extensions
{
    public static class CollectionExtensions
    {
        public static bool HasAny<T>(this IEnumerable<T> source) => source != null && source.Any();

        /// <summary>Adds the item unless the set holds it already.</summary>
        public static bool Guard<T>(this HashSet<T> set, T item) => set.Add(item);

        public static T To<T>(this object source) where T : class => source as T;
    }
}
