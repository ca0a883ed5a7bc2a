// Stand-in for the product's shared extension helpers (Brarovo.Framework.Common): Set, NotIn, IsNullOrEmpty.
using System.Collections.Generic;
using System.Linq;

namespace Brarovo.Framework.Common
{
    public static class CollectionExtensions
    {
        /// <summary>Replaces the content of the collection with the given items (none when null).</summary>
        public static void Set<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            collection.Clear();
            if (items == null)
                return;
            foreach (var item in items)
                collection.Add(item);
        }

        public static bool NotIn<T>(this T value, params T[] values) => !values.Contains(value);

        public static bool IsNullOrEmpty<T>(this IEnumerable<T> source) => source == null || !source.Any();

        public static bool IsNullOrEmpty(this string value) => string.IsNullOrEmpty(value);
    }
}
