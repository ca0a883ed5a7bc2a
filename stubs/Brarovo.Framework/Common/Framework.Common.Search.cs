// Stand-in for the product's shared framework library (Brarovo.Framework.*): namespace Brarovo.Framework.Common.Search,
// an object found by a text search with the matches per field.
using System.Collections.Generic;

namespace Brarovo.Framework.Common.Search
{
    public class SearchMatches<T>
    {
        private readonly Dictionary<string, string> matches;

        public SearchMatches(T obj) : this(obj, new Dictionary<string, string>())
        {
        }

        public SearchMatches(T obj, IDictionary<string, string> matches)
        {
            Object = obj;
            this.matches = new Dictionary<string, string>(matches);
        }

        public T Object { get; }

        /// <summary>Matched text by field name.</summary>
        public IReadOnlyDictionary<string, string> Matches => matches;

        /// <summary>Drops the match of a field so it is not shown.</summary>
        public void HideMatch(string fieldName) => matches.Remove(fieldName);
    }
}
