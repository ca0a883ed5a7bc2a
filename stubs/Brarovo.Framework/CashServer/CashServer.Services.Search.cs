// Stand-in for the product's cash-server client libraries (Brarovo.CashServer.*): namespace Brarovo.CashServer.Services.Search, only the members the front-end calls.
using System;

namespace Brarovo.CashServer.Services.Search
{
    public class Address
    {
    }

    public class AddressSearchModel
    {
    }

    public interface IAddress
    {
    }

    public enum SearchCustomersType
    {
        All,
        AllCustomers,
        ByPhoneOrName,
        NoCustomers,
        Organizations,
        Product,
    }
}
