// Stand-in for the product's cash-server client libraries (Brarovo.CashServer.*): namespace Brarovo.CashServer.Services.Data.PreliminaryOrders.
namespace Brarovo.CashServer.Services.Data.PreliminaryOrders
{
    public interface IPreliminaryOrder : IEntity
    {
        bool Deleted { get; }
    }
}
