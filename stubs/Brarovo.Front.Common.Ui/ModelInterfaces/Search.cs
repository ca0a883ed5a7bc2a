// Stand-in for the product's model interfaces library (Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces):
// only the members the front-end calls, typed as its callers use them.
using Brarovo.CashServer.Services.Data;
using Brarovo.Front.Common.MvcFramework.ModelInterfaces;
using System;

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Search
{
    public interface ICardDiscountType { }
    public interface IStringSearchModel<T1, T2> : IDisposable
    {
        void SelectIfMatched(ICity selectedCity);
        void SelectIfMatched(IEgaisProductInfo initiallySelectedProduct);
        void SelectIfMatched(IMarketingSource selectedSource);
        void SelectIfMatched(IRegion initiallySelectedRegion);
    }
    public enum ProductSearchDialogResult
    {
        Advanced,
        Cancel,
        Ok,
        Simple,
        Tree,
    }
    public enum PropertySearchMode
    {
        Exactly,
        IgnoreCase,
        StartsWith,
    }
}
