// Stand-in for the product's shared framework library (Brarovo.Framework.*, Brarovo.Common.*): namespace Brarovo.Framework.Common.Search, only the members the front-end calls.
using System;

namespace Brarovo.Framework.Common.Search
{
    public class SearchMatches<T>
    {
    }
}
