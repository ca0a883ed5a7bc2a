// Stand-in for the product's cash-server client libraries (Brarovo.CashServer.*): namespace Brarovo.CashServer.Services.Data.LockInfo, only the members the front-end calls.
using System;

namespace Brarovo.CashServer.Services.Data.LockInfo
{
    public interface ILockHolder
    {
    }

    public interface ILockable
    {
    }

    public interface ILockedObjectsToken
    {
    }

    public class OrderPaymentInfo
    {
    }

    public class OrdersPaymentInfo
    {
    }

    public class PaymentSelectionInfo
    {
    }
}
