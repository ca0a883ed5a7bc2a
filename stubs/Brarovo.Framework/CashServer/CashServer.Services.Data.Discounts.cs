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

    /// <summary>A customer as the customer edit popup ends with it: the customer, its discount card, its type and its
    /// price category.</summary>
    public class CustomerWithDiscountCardInfo
    {
        public CustomerWithDiscountCardInfo(ICustomerEntity customer, CustomerDiscountCard cardInfo, CustomerType type, IClientPriceCategory priceCategory)
        {
            Customer = customer;
            CardInfo = cardInfo;
            Type = type;
            PriceCategory = priceCategory;
        }

        public ICustomerEntity Customer { get; }

        public CustomerDiscountCard CardInfo { get; }

        public CustomerType Type { get; }

        public IClientPriceCategory PriceCategory { get; }
    }

    public enum CustomerType
    {
        Person,
        Company,
    }
}
