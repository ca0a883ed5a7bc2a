// Stand-in for the product's data entities library (Brarovo.Data.ChequeSale).
namespace Brarovo.Data.ChequeSale
{
    public enum ChequeTransferType
    {
        Cash,
        Card,
    }
}
