// Stand-in for the product's model interfaces library (Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces):
// only the members the front-end calls, typed as its callers use them.
using Brarovo.CashServer.Services.Data;
using System;
using System.Collections.Generic;

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Products
{
    public interface IEgaisMarkUnsealModel : IDisposable
    {
        IEnumerable<string> Codes { get; }
        IReadOnlyCollection<IProductModel> Filter { get; }
        bool HasCodes { get; }
    }
    public interface IProductModel
    {
        IProduct BaseProduct { get; }
        string LocalizedName { get; }
        string Name { get; }
    }
    public interface IProductPriceProvider
    {
        decimal? GetPrice(IProduct baseProduct);
    }
    public interface IProductSearchModel : IDisposable { }
    public interface IProductSizeModel
    {
        IProductSize BaseSize { get; }
    }
}
