// Stand-in for the product's cash-server client libraries (Brarovo.CashServer.*): namespace Brarovo.CashServer.Services.Data.PriceList.
namespace Brarovo.CashServer.Services.Data.PriceList
{
    public interface IBasePriceListDocument
    {
        string Name { get; }
    }

    public interface IPriceListDocument : IBasePriceListDocument, IEntity
    {
    }
}
