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
        Guid Id { get; }
    }

    public interface IProductSize
    {
        Guid Id { get; }
        string Name { get; }
    }

    public interface IProductGroup
    {
        Guid Id { get; }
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
        string Name { get; }
    }

    public interface IDiscountType
    {
        Guid Id { get; }
        string Name { get; }
    }

    public interface IPriceCategory
    {
        Guid Id { get; }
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
        public string Name { get; set; }
        public bool WriteOff { get; set; }
    }

    [Serializable]
    public sealed class DiscountType : Entity, IDiscountType
    {
        public string Name { get; set; }
        public decimal Percent { get; set; }
    }
}
