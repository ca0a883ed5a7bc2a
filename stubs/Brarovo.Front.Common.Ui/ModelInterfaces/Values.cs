// Stand-in for the product's model library value types (search results, dialog results, search algorithm, lazily
// built objects): data holders written from their callers.
using System;
using System.Collections.Generic;
using Brarovo.CashServer.Services.Api;
using Brarovo.CashServer.Services.Data;
using Brarovo.Framework.Common.Search;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Deliveries;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Search;
using Brarovo.Front.Controllers.Core.Interfaces;

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces
{
    public class StringInputResult : IInputResult
    {
        public string Result { get; set; }
    }

    public enum ManageOrdersMode
    {
        None,
        Normal
    }

    public enum EntryCardMode
    {
        None,
        EmployeesOnly
    }

    /// <summary>The page the login screen opens instead of the login form, when the terminal is locked to one.</summary>
    public enum BlockPageType
    {
        None,
        CourierDeliveries,
        WaitersOrderManagement,
        TableSectionsOrderManagement
    }
}

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Search
{
    /// <summary>One row of a string search: the matched object and the text shown for it.</summary>
    public class StringSearchModel<T>
    {
        public StringSearchModel(SearchMatches<T> matches, string name = null, bool highlight = false)
        {
            Matches = matches;
            Name = name;
        }

        public SearchMatches<T> Matches { get; }
        public string Name { get; }
    }

    public class ChooserStringSearchModel<T> : StringSearchModel<T>
    {
        public ChooserStringSearchModel(SearchMatches<T> matches, Func<T, string> selector)
            : base(matches, selector(matches.Object))
        {
        }
    }

    /// <summary>The properties a search looks at, each with its mode and the template that tells how an object was found.</summary>
    public class SearchAlgorithm<T>
    {
        private readonly List<(Func<T, IEnumerable<string>> Values, PropertySearchMode Mode, string Template)> properties =
            new List<(Func<T, IEnumerable<string>>, PropertySearchMode, string)>();

        public bool IsFrozen { get; private set; }

        public SearchAlgorithm<T> AddProperty(Func<T, string> selector, PropertySearchMode mode, string template = null)
            => Add(o => new[] { selector(o) }, mode, template);

        public SearchAlgorithm<T> AddProperty<TItem>(Func<T, IEnumerable<TItem>> selector, Func<TItem, string> itemSelector,
            Func<TItem, bool> itemFilter, PropertySearchMode mode, string template = null)
            => Add(o => Select(selector(o), itemSelector, itemFilter), mode, template);

        public SearchAlgorithm<T> Freeze()
        {
            IsFrozen = true;
            return this;
        }

        private SearchAlgorithm<T> Add(Func<T, IEnumerable<string>> values, PropertySearchMode mode, string template)
        {
            if (IsFrozen) throw new InvalidOperationException("The search algorithm is frozen.");
            properties.Add((values, mode, template));
            return this;
        }

        private static IEnumerable<string> Select<TItem>(IEnumerable<TItem> items, Func<TItem, string> itemSelector, Func<TItem, bool> itemFilter)
        {
            foreach (var item in items ?? new TItem[0])
                if (itemFilter == null || itemFilter(item))
                    yield return itemSelector(item);
        }
    }

    /// <summary>A value built on first use.</summary>
    public class LazyObject<T>
    {
        private readonly Lazy<T> value;

        public LazyObject(Func<T> factory)
        {
            value = new Lazy<T>(factory);
        }

        public T Value => value.Value;
    }
}

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Deliveries
{
    public class CourierSearchModel : StringSearchModel<ICourier>
    {
        public CourierSearchModel(SearchMatches<ICourier> matches, Func<IUser, int> getCourierDeliveriesCount)
            : base(matches)
        {
        }

        public string SearchDetailedInfo { get; set; }
    }
}

namespace Brarovo.Front.Model.Deliveries
{
    public class DeliveryZoneSearchModel : StringSearchModel<IDeliveryZoneAddressBindingModel>
    {
        public DeliveryZoneSearchModel(SearchMatches<IDeliveryZoneAddressBindingModel> matches) : base(matches)
        {
        }
    }
}

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.TimeManagement
{
    public class DateTimeEditDialogResult
    {
        public DateTimeEditDialogResult(DateTimeEditDialogResultType dialogResult, DateTime? date = null)
        {
            DialogResult = dialogResult;
            Date = date;
        }

        public DateTimeEditDialogResultType DialogResult { get; }
        public DateTime? Date { get; }
    }

    public class DeliveryDateTimeEditDialogResult : DateTimeEditDialogResult
    {
        public DeliveryDateTimeEditDialogResult(DateTimeEditDialogResultType dialogResult, DateTime? date = null)
            : base(dialogResult, date)
        {
        }
    }
}

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Products
{
    public struct ProductSearchResult
    {
        public static readonly ProductSearchResult Cancel = new ProductSearchResult(ProductSearchDialogResult.Cancel);

        public ProductSearchResult(ProductSearchDialogResult dialogResult, FoundProductInfo productInfo = null, string query = null)
        {
            DialogResult = dialogResult;
            ProductInfo = productInfo;
            Query = query;
        }

        public ProductSearchDialogResult DialogResult { get; }
        public FoundProductInfo ProductInfo { get; }
        public string Query { get; }
    }
}

namespace Brarovo.Front.Controllers.Core.Interfaces
{
    /// <summary>The product the product search popup ends with.</summary>
    public class FoundProductInfo
    {
    }

    public struct ChooserSearchResult<T>
    {
        public static readonly ChooserSearchResult<T> Cancel = new ChooserSearchResult<T>();
    }

    /// <summary>One of two values; nothing here reads which one it holds.</summary>
    public sealed class Either<TLeft, TRight>
    {
        public static Either<TLeft, TRight> CreateLeft(TLeft left) => new Either<TLeft, TRight>();
    }
}

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Payment
{
    /// <summary>A payment type offered with the currency it is paid in (null: the main currency).</summary>
    public sealed class PaymentTypeAndCurrency
    {
        public PaymentTypeAndCurrency(IPaymentType paymentType, string currency)
        {
            PaymentType = paymentType;
            Currency = currency;
        }

        public IPaymentType PaymentType { get; }
        public string Currency { get; }
    }
}
