// Stand-in for the product's cash-server client libraries (Brarovo.CashServer.*): namespace Brarovo.CashServer.Services.Data.Discounts.
namespace Brarovo.CashServer.Services.Data.Discounts
{
    /// <summary>A discount card and the customer or company it belongs to.</summary>
    public class CustomerDiscountCard
    {
        public string Number { get; set; }

        public string Name { get; set; }

        public string Surname { get; set; }

        public ICustomerEntity Customer { get; set; }

        public string CounteragentName { get; set; }
    }

    public class CustomerWithDiscountCardInfo
    {
    }
}
