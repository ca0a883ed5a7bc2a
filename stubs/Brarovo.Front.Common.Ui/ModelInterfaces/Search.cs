// Stand-in for the product's model interfaces library (Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces):
// only the members the front-end calls, typed as its callers use them.
using System;

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Search
{
    public interface ICardDiscountType
    {
        string Name { get; }
    }
    public interface IStringSearchModel<T, TModel> : IDisposable
    {
        string SearchString { get; set; }
        void SelectIfMatched(T item);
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
