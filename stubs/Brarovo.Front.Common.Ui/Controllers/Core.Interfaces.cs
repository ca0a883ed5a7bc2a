// Stand-in for the product's controllers library (Brarovo.Front.Controllers): only the members the front-end calls.
using Brarovo.CashServer.Services.Data.LockInfo;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.CafeSession;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Combos;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.CurrentOrders;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Deliveries;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.DocumentsCirculation;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Egais;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Extensions;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Kitchen;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Orders;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Products.Menus;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Reserves;
using Brarovo.Front.Controllers.CurrentOrders;
using Brarovo.Front.Controllers.Interfaces;
using Brarovo.Front.Controllers.Interfaces.Delivery;
using Brarovo.Front.Controllers.Interfaces.Kitchen;
using Brarovo.Front.Controllers.Interfaces.VoIP;
using System;

namespace Brarovo.Front.Controllers.Core.Interfaces
{
    public class ChooserSearchResult<T> { }
    public class Either<T1, T2> { }
    public class ErrorReportFormController { }
    public enum ForceCloseCafeSessionMode
    {
        CloseEmployeeAttendances,
        CloseSession,
        CloseStepReports,
        None,
    }
    public interface IControllerFactory : IDisposable
    {
        ICookedProductsController CookedProducts { get; }
        ICookingTimeModeNotificationsController CookingTimeModeNotifications { get; }
        IAttendancesViewController GetAttendancesView(IEmployeesAttendancesModel model);
        IDisposable GetBarcodeProductSearch(IProductTreeFilter filter);
        IDisposable GetBarcodeProductSearch(IProductTreeFilter filter, BarcodeProductSearchScope scope);
        ICafeSessionController GetCloseCafeSession(ICloseCafeSessionModel closeCafeSessionModel, ForceCloseCafeSessionMode forceCloseCafeSessionMode, bool arg3);
        IDisposable GetComboSimpleProductEdit(IComboSimpleProductEditModel model);
        IDisposable GetCorrectionChequeController(ICorrectionChequeModel model);
        IDisposable GetCorrectionChequeFfd10Controller(ICorrectionChequeFfd10Model model);
        IDisposable GetCurrentCafeSessionOrderDetails();
        IDisposable GetCurrentCafeSessionOrders();
        CurrentClosedOrdersController GetCurrentClosedOrders(ICurrentClosedOrdersModel model);
        IDisposable GetCurrentDocuments(ICurrentDocumentsModel model);
        IDisposable GetCurrentOpenOrders(ICurrentOpenOrdersModel model);
        IDisposable GetCurrentPreliminaryOrders(ICurrentPreliminaryOrdersModel model);
        IDisposable GetCurrentTerminalOrderStornoObserve(Guid id);
        IDisposable GetCustomerAdditionalInfoEdit(ICustomerAdditionalInfoModel model);
        IDisposable GetCustomerHostEdit(ICustomerEditModel model);
        IDisposable GetCustomersOperations();
        IDeliveriesScreenController GetDeliveriesList(IDeliveriesModel model);
        IDeliveryEditController GetDeliveryEdit(IDeliveryModel model, ILockedObjectsToken lockedObjectsToken);
        IDisposable GetDeliveryOperations();
        IDisposable GetDeliveryOrderTypeChooser(IDeliveryOrderTypeChooserModel model);
        IDisposable GetDynamicRegion(IDynamicRegionModel dynamicRegion);
        IDisposable GetEgaisIncomingInvoiceEdit(IEgaisIncomingInvoiceEditModel invoiceEditModel);
        IEgaisIncomingInvoicesScreenController GetEgaisIncomingInvoices(IEgaisIncomingInvoicesModel model);
        IDisposable GetFastFoodOrdersNavigation();
        IDisposable GetHardwareSetupController(IHardwareListModel hardwareListModel);
        IDisposable GetKitchenBeepNotification(IAllKitchenProductsModel allKitchenProducts);
        IKitchenScreenController GetKitchenProductsByColumns(IKitchenProductsByColumnsModel model);
        IKitchenScreenController GetKitchenProductsByProducts(IKitchenProductsByProductsModel model);
        IKitchenScreenController GetKitchenProductsByStatus(IKitchenProductsByStatusModel model);
        IDisposable GetLoadingScreen(ILoadingScreenModel loadingScreenModel);
        IDisposable GetManualLinkCashDrawers(IManualLinkCashDrawersModel manualLinkCashDrawersModel);
        IOpenCafeSessionController GetOpenCafeSession(IOpenCafeSessionWizardModel model, bool arg2);
        IDisposable GetOrderOperations();
        IDisposable GetOrderToClientCardBinding(IOrderModel order, ILockedObjectsToken lockedObjectsToken);
        IDisposable GetOrdersBySection();
        IDisposable GetProcessedDocument(IDocumentModel documentModel);
        IDisposable GetProductAssemblyChart(IProductPriceProviderModel productPriceProvider);
        IDisposable GetProductAssemblyChartOperations();
        IDisposable GetReports(IReportsModel model);
        IReserveEditController GetReserveEdit(IReserveModel model, ILockedObjectsToken lockedObjectsToken);
        IReservesScreenController GetReservesScreen(ISelectedDateReservesModel model);
        IDisposable GetShutdownScreen(IShutdownScreenModel model);
        IDisposable GetSplitProduct();
        IDisposable GetStreetEditController(IStreetModel model);
        IDisposable GetTables();
        IDisposable GetWaitingToCourierDeliveriesList(ILoginModel model);
    }
    public interface ICookedProductsController
    {
        bool CanShowPopup { get; }
        void NotifyPopupClosed();
        void NotifyPopupOpened();
    }
    public interface ICookingTimeModeNotificationsController { }
    public interface IPaymentItem
    {
        Guid Id { get; }
    }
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
