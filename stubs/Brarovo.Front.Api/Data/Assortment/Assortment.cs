// Stand-in for the Front plugin API: products, their templates and sizes, removal and discount types, price categories.
using System;

namespace Brarovo.Front.Api.Data.Assortment
{
    public interface IProduct
    {
        Guid Id { get; }
        string Name { get; }
        decimal Price { get; }
        /// <summary>Null for a product that is not a compound item.</summary>
        ICompoundItemTemplate Template { get; }
    }

    public interface ICompoundItemTemplate
    {
        IProductScale Scale { get; }
    }

    public interface IProductScale
    {
    }

    public interface IProductSize
    {
    }

    public interface IProductGroup
    {
    }

    public interface ITemplatedModifierParams
    {
        IProductGroup ProductGroup { get; }
        IProduct Product { get; }
        int? DefaultAmount { get; }
    }

    public interface IRemovalType
    {
        Guid Id { get; }
    }

    public interface IDiscountType
    {
        Guid Id { get; }
    }

    public interface IPriceCategory
    {
    }

    [Serializable]
    public sealed class Product : Entity, IProduct
    {
        public string Name { get; set; }
        public decimal Price { get; set; }
        /// <summary>VAT rate in percent; null when the product bears no VAT.</summary>
        public decimal? TaxPercent { get; set; }
        public ICompoundItemTemplate Template => null;
    }

    [Serializable]
    public sealed class RemovalType : Entity, IRemovalType
    {
    }

    [Serializable]
    public sealed class DiscountType : Entity, IDiscountType
    {
        public decimal Percent { get; set; }
    }
}
