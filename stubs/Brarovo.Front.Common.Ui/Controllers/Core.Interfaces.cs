// Stand-in for the product's controllers library (Brarovo.Front.Controllers): only the members the front-end calls.
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.CafeSession;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.CurrentOrders;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Deliveries;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Egais;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Kitchen;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Reserves;
using Brarovo.Front.Controllers.CurrentOrders;
using Brarovo.Front.Controllers.Interfaces;
using Brarovo.Front.Controllers.Interfaces.Delivery;
using Brarovo.Front.Controllers.Interfaces.Kitchen;
using System;

namespace Brarovo.Front.Controllers.Core.Interfaces
{
    public class ErrorReportFormController { }
    public interface IControllerFactory
    {
        ICafeSessionController GetCloseCafeSession(ICloseCafeSessionModel closeCafeSessionModel, ForceCloseCafeSessionMode forceCloseCafeSessionMode, bool arg3);
        IDisposable GetCurrentCafeSessionOrderDetails();
        IDisposable GetCurrentCafeSessionOrders();
        CurrentClosedOrdersController GetCurrentClosedOrders(ICurrentClosedOrdersModel model);
        IDisposable GetCurrentDocuments(ICurrentDocumentsModel model);
        IDisposable GetCurrentOpenOrders(ICurrentOpenOrdersModel model);
        IDisposable GetCurrentPreliminaryOrders(ICurrentPreliminaryOrdersModel model);
        IDisposable GetCustomerAdditionalInfoEdit(ICustomerAdditionalInfoModel model);
        IDisposable GetCustomerHostEdit(ICustomerEditModel model);
        IDisposable GetCustomersOperations();
        IDisposable GetDeliveryOperations();
        IDisposable GetDeliveryOrderTypeChooser(IDeliveryOrderTypeChooserModel model);
        IDisposable GetEgaisIncomingInvoiceEdit(IEgaisIncomingInvoiceEditModel invoiceEditModel);
        IDisposable GetFastFoodOrdersNavigation();
        IDisposable GetKitchenBeepNotification(IAllKitchenProductsModel allKitchenProducts);
        IKitchenScreenController GetKitchenProductsByColumns(IKitchenProductsByColumnsModel model);
        IKitchenScreenController GetKitchenProductsByProducts(IKitchenProductsByProductsModel model);
        IKitchenScreenController GetKitchenProductsByStatus(IKitchenProductsByStatusModel model);
        IOpenCafeSessionController GetOpenCafeSession(IOpenCafeSessionWizardModel model, bool arg2);
        IDisposable GetOrderOperations();
        IDisposable GetOrdersBySection();
        IDisposable GetProductAssemblyChartOperations();
        IDisposable GetReports(IReportsModel model);
        IReservesScreenController GetReservesScreen(ISelectedDateReservesModel model);
        IDisposable GetSplitProduct();
        IDisposable GetStreetEditController(IStreetModel model);
        IDisposable GetTables();
        IDisposable GetWaitingToCourierDeliveriesList(ILoginModel model);
    }
}
