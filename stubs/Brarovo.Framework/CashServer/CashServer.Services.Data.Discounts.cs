// Stand-in for the product's cash-server client libraries (Brarovo.CashServer.*): namespace Brarovo.CashServer.Services.Data.Discounts, only the members the front-end calls.
using System;

namespace Brarovo.CashServer.Services.Data.Discounts
{
    public class CustomerDiscountCard
    {
    }

    public class CustomerWithDiscountCardInfo
    {
    }
}
