// Stand-in for the product's cash-server client libraries (Brarovo.CashServer.*): namespace Brarovo.CashServer.Services.Search.
using System;
using Brarovo.CashServer.Services.Data;

namespace Brarovo.CashServer.Services.Search
{
    public interface IAddress : IEntity
    {
        string Line1 { get; }
    }

    /// <summary>An address of the cash server's catalog.</summary>
    public class Address : IAddress
    {
        public Guid Id { get; set; }

        public string Line1 { get; set; }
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
