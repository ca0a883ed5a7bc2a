// Stand-in for the product's cash-server client libraries (Brarovo.CashServer.*): namespace Brarovo.CashServer.Services.Data.Deliveries.
namespace Brarovo.CashServer.Services.Data.Deliveries
{
    public enum DeliveryEditMode
    {
        Order,
        Client,
    }

    /// <summary>
    /// Delivery states. New and InProcess are the names the navigation uses for the states the opened-order delivery
    /// editor accepts (not confirmed yet, confirmed), so they are the same values.
    /// </summary>
    public enum DeliveryStatus
    {
        NotConfirmed,
        Confirmed,
        OnTheWay,
        Delivered,
        Closed,
        Cancelled,
        New = NotConfirmed,
        InProcess = Confirmed,
    }

    public enum OrderEditMode
    {
        Edit,
        Manual,
    }
}
