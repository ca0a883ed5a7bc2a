// Stand-in for the product's cash-server client libraries (Brarovo.CashServer.*): namespace Brarovo.CashServer.Services.Data.Deliveries, only the members the front-end calls.
using System;

namespace Brarovo.CashServer.Services.Data.Deliveries
{
    public class DeliveryEditMode
    {
    }

    public enum DeliveryStatus
    {
        Confirmed,
        InProcess,
        New,
        NotConfirmed,
    }

    public enum OrderEditMode
    {
        Edit,
        Manual,
    }
}
