// Stand-in for the product's cash-server client libraries (Brarovo.CashServer.*): namespace Brarovo.CashServer.Services, only the members the front-end calls.
using System;

namespace Brarovo.CashServer.Services
{
    public interface IReportCashChequeService
    {
    }

    public interface IServiceFactory
    {
    }

    public enum PaymentPageLocalResources
    {
        CashDrawerPermissionWarning,
        ConfirmSignature,
        OrderInfoUpdating,
        OrderItemOpenPricePurchaseConflict,
        OrderItemsOpenPricePurchaseConflict,
        PaymentFailedDuringShutdownFormat,
        PaymentTypesNotConfigured,
        UnableToAddAutomaticPayment,
    }

    public class ReportCashChequeService
    {
    }

    public class ServiceFactory
    {
    }

    public enum WaiterDebtLocalResources
    {
        OrderWillNotSplited,
        WarningFormat,
    }
}
