/*
 * Immutable value-type IProductInfo whose code, name and category are set once by the constructor;
 * DisplayName puts the code in parentheses after the name.
 */
namespace jalneLio.Service.Contracts.Data.Nomenclature
{
    public readonly struct CachedProductInfo : IProductInfo
    {
        public CachedProductInfo(string code, string name, string category)
        {
            Code = code;
            Name = name;
            Category = category;
        }

        public string Code { get; }

        public string Name { get; }

        public string Category { get; }

        public string DisplayName => $"{Name} ({Code})";
    }
}
