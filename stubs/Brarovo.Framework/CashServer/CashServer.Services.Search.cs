// Stand-in for the product's cash-server client libraries (Brarovo.CashServer.*): namespace Brarovo.CashServer.Services.Search.
using Brarovo.CashServer.Services.Data;

namespace Brarovo.CashServer.Services.Search
{
    public interface IAddress : IEntity
    {
        string Line1 { get; }
    }

    public enum SearchCustomersType
    {
        All,
        AllCustomers,
        ByPhoneOrName,
        NoCustomers,
        Organizations,
        Product,
        ReplaceNothing,
    }
}
