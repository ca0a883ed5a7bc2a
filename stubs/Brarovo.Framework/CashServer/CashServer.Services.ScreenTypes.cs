// Stand-in for the product's cash-server client libraries (Brarovo.CashServer.*): the values its services hand to the
// screens and take from them, in the namespaces the screens and their models name them (the model and controller
// libraries reference this one, not the other way round). Only the members the front-end calls.
using System;
using System.Collections.Generic;
using Brarovo.CashServer.Services.Data;
using Brarovo.CashServer.Services.Data.LockInfo;

namespace Brarovo.Front.Controllers.Core.Interfaces
{
    /// <summary>How the user's orders screen shows the orders (kept by the users service).</summary>
    public enum OrdersViewMode
    {
        AllTables,
        ByWaiter,
        OperatedByWaiter,
        Sections,
        Tables,
        Tabs,
        TabsByWaiter,
    }
}

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.FrontStatus
{
    /// <summary>A snapshot of the front-end's state that the status popup shows.</summary>
    public interface IFrontStatus { }
}

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.CafeSession
{
    /// <summary>The entities of a cafe session that closing it changes, to be locked first.</summary>
    public class CafeSessionRelatedEntities
    {
        private readonly ILockable[] lockables;

        public CafeSessionRelatedEntities(params ILockable[] lockables)
        {
            this.lockables = lockables;
        }

        public IEnumerable<ILockable> GetLockables() => lockables;
    }

    public class CashRegistersWithOpenCafeSessionsInfo
    {
        public IReadOnlyList<string> CashRegistersNamesWithOpenCafeSessions { get; set; }
        public VerifyAttendanceResult VerifyAttendanceResult { get; set; }
    }

    /// <summary>Thrown by a call that needs the main terminal when it cannot be reached.</summary>
    public class FrontConnectionException : Exception
    {
        public FrontConnectionException() { }
        public FrontConnectionException(string message) : base(message) { }
    }

    public enum VerifyAttendanceResult
    {
        ERROR,
        NULL,
        OnlyClosingCafeSessions,
        SUCCESS,
        Undefined,
    }
}

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Hardware.CashRegisters
{
    /// <summary>The taxation system a fiscal cash register is set up for.</summary>
    public enum TaxationSystem
    {
        Common,
        Simplified,
        SimplifiedIncomeMinusExpense,
        Patent,
    }
}

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.DocumentsCirculation
{
    public enum DocumentAction
    {
        APPROVE,
    }

    public interface IConfigurablePaymentType
    {
        DocumentType DocumentType { get; }
    }
}

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.LoyaltyActionsMenu
{
    /// <summary>The referrer already bound to a loyalty card's customer.</summary>
    public class CustomerReferrerInfo { }
}

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Payment
{
    public enum PaymentSplitMode { }
}

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.SplashScreen
{
    public class PaymentScreenContext
    {
        public PaymentScreenContext(ICashRegister cashRegister)
        {
            CashRegister = cashRegister;
        }

        public ICashRegister CashRegister { get; }
        public ChequeAdditionalInfo ChequeAdditionalInfo { get; set; }
    }

    /// <summary>What the plug-ins are told before the payment screen opens: copies of the order and the point of sale
    /// they may change, and the screen's context.</summary>
    public class NavigatingToPaymentScreenNotification
    {
        public NavigatingToPaymentScreenNotification(Writable<IBaseOrderEntity> order, Writable<IPointOfSale> pointOfSale, PaymentScreenContext context)
        {
            Order = order;
            Context = context;
        }

        public Writable<IBaseOrderEntity> Order { get; }
        public PaymentScreenContext Context { get; }
    }
}

namespace Brarovo.CashServer.Services.Data
{
    /// <summary>An entity handed to the plug-ins, which may replace it.</summary>
    public sealed class Writable<T>
    {
        public Writable(T value)
        {
            Value = value;
        }

        public T Value { get; set; }
    }
}

namespace Brarovo.CashServer.Services.Extensions
{
    public static class WritableExtensions
    {
        public static Writable<IBaseOrderEntity> ToWritable(this IBaseOrderEntity order) => new Writable<IBaseOrderEntity>(order);

        public static Writable<IPointOfSale> ToWritable(this IPointOfSale pointOfSale) => new Writable<IPointOfSale>(pointOfSale);
    }
}

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Egais
{
    /// <summary>An incoming alcohol invoice as the documents service returns it.</summary>
    public class EgaisIncomingInvoice
    {
        public Guid Id { get; set; }
        public Guid SourceRarId { get; set; }
        public DateTime WbDate { get; set; }
        public string WbNumber { get; set; }
        public List<EgaisIncomingInvoiceItem> Items { get; } = new List<EgaisIncomingInvoiceItem>();
    }

    public class EgaisIncomingInvoiceItem
    {
        public IEgaisProductInfo ProductInfo { get; set; }
        public string BRegId { get; set; }
        public int Num { get; set; }
    }

    /// <summary>A line of an invoice's confirmation.</summary>
    public class EgaisMarkConfirmItem
    {
        public EgaisMarkConfirmItem(Guid id, IEgaisProductInfo productInfo, string bRegId)
        {
            Id = id;
            ProductInfo = productInfo;
            BRegId = bRegId;
        }

        public Guid Id { get; }
        public IEgaisProductInfo ProductInfo { get; }
        public string BRegId { get; }
        public int Num { get; set; }
    }

    public enum EgaisMarkConfirmStatus
    {
        UPDATING,
    }

    /// <summary>When a document was made.</summary>
    public class OperationInfo
    {
        public DateTime Date { get; set; }
    }
}
