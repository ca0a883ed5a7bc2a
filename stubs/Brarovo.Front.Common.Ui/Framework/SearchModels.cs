// Stand-in for the product's shared non-UI libraries (Brarovo.Framework.Common.*, Brarovo.CashServer.Services.Search): the
// search result rows they build on the UI library's StringSearchModel, so they live in this project, in the namespaces
// the screens name them.
using Brarovo.CashServer.Services.Search;
using Brarovo.Framework.Common.Search;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Products;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Search;

namespace Brarovo.Framework.Common.Text
{
    /// <summary>A found encoding, shown by its display name.</summary>
    public class EncodingInfoSearchModel : StringSearchModel<EncodingMetadataLookup>
    {
        public EncodingInfoSearchModel(SearchMatches<EncodingMetadataLookup> matches)
            : base(matches, matches.Object.DisplayName)
        {
        }
    }
}

namespace Brarovo.Framework.Common.ObjectPaths
{
    /// <summary>A found product with the price of its base product.</summary>
    public class ProductStringSearchModel : StringSearchModel<IProductModel>
    {
        public ProductStringSearchModel(SearchMatches<IProductModel> matches, decimal? price)
            : base(matches, matches.Object.Name)
        {
            Price = price;
        }

        public decimal? Price { get; }
    }
}

namespace Brarovo.CashServer.Services.Search
{
    /// <summary>A found address, shown by its first line.</summary>
    public class AddressSearchModel : StringSearchModel<IAddress>
    {
        public AddressSearchModel(SearchMatches<IAddress> matches)
            : base(matches, matches.Object.Line1)
        {
        }
    }
}
