// Stand-in for the product's controllers library (Brarovo.Front.Controllers): only the members the front-end calls.
using Brarovo.CashServer.Services.Data;
using Brarovo.CashServer.Services.Data.LockInfo;
using Brarovo.CashServer.Services.EntityBuilders.Orders;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Deliveries;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Orders;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.ProductAssemblyChart;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Products;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.TimeManagement;
using System;
using System.Collections.Generic;

namespace Brarovo.Front.Controllers.Interfaces
{
    public enum BarcodeProductSearchScope
    {
        Alcohol,
        CookingPlaceDocumentEdit,
        Default,
        EMarkChecking,
        EgaisDocumentEdit,
        FicalizatedBelarusian,
        FicalizatedUkrainian,
        MarkMoneybox,
        Menu,
        ProductSearch,
        Products,
        ProductsWithAlcoholProperty,
        ProductsWithEMarkChecking,
        SearchBadMarkedCode,
        Stopped,
        Sugessted,
        UseMenuProducts,
    }
    public interface IAttendancesViewController : IDisposable
    {
        void InitLoadData(IAttendancesTimeIntervalModel timeInterval);
    }
    public interface IBarcodeProductSearchController
    {
        Func<IEnumerable<IProductModel>> GetFilteredProducts { get; set; }
        BarcodeProductSearchScope SearchScope { get; set; }
    }
    public interface ICafeSessionController : IDisposable
    {
        void Init();
    }
    public interface IComboEditController : IDisposable
    {
        object Model { get; }
    }
    public interface ICompoundOrderItemEditController : IDisposable
    {
        object Model { get; }
    }
    public interface ICustomersOperationsController : IDisposable
    {
        ICustomerEntity SearchOrGetNewCustomer();
        ICustomerEntity SearchOrGetNewOrganization(bool checkPermission = false, bool showCreateNew = false, string searchControlPlaceholder = null, bool needToCreateCustomer = false, bool canCustomerCategoryTypeSeletedByDefault = false, bool showRepresentatives = false);
    }
    public interface IDeliveriesScreenController : IDisposable
    {
        void InitialLoadData(bool resetSearchStringAndDataPeriod, ProblemDeliveriesFilterInfo problemDeliveriesFilterInfo);
    }
    public interface IDeliveryEditController : IDisposable
    {
        void DeliveryCloseFast();
        void FastCancelDeliveryWithOpenedOrder(OrderCancelInfo orderCancelInfo);
        void Init();
    }
    public interface IDeliveryOperationsController : IDisposable
    {
        bool CanCurrentUserCloseDelivery();
    }
    public interface IEgaisIncomingInvoicesScreenController : IDisposable
    {
        void LoadData();
    }
    public interface IOpenCafeSessionController : IDisposable
    {
        void Init();
        void NavigateAfterSessionOpen(ILockedObjectsToken lockedObjectsToken);
        bool OpenCafeSession(ILockedObjectsToken lockedObjectsToken);
        bool OpenFiscalRegisterSession();
    }
    public interface IOrderOperationsController : IDisposable
    {
        ICashRegister GetCashRegisterForReturnFiscalChequeBeforePayment(IBaseOrderBuilder orderBuilder);
        void ResetAllCustomersDiscountsAndPriceCategoriesIfRequired(IBaseOrderBuilder ord, bool isReserveOrder, ILockedObjectsToken lockedObjectsToken);
        void SaveLinkedReserveIfNeeded(IOrderModel order, ILockedObjectsToken lockedObjectsToken);
        void ServicePrintOnOrderExit(IBaseOrderBuilder ord, bool arg2, ILockedObjectsToken lockedObjectsToken);
        bool? ShouldOrderBePaidOnMainCashRegister(IBaseOrderBuilder orderBuilder);
        bool TryFillCommonOrderTypeIfRequired(IBaseOrderBuilder orderBuilder, OrderTypeFillRequirements objectManipulation, ILockedObjectsToken token, bool arg4);
        bool TryNavigateToProblemPaymentOrder(IBaseOrderEntity problemPaymentOrder, ILockedObjectsToken token, DeliveryAdditionalPaymentData deliveryAdditionalPaymentInfo, OrganizationDetailsInfo organizationDetailsInfo, IReadOnlyDictionary<Guid, OrganizationDetailsInfo> detailedOrganizationDetailsInfo);
        bool TryNavigateToProblemPrepayOrder(IBaseOrderEntity orderWithProblemPrepay, Brarovo.Data.CashRegister orderCashRegister, ILockedObjectsToken lockedObjectsToken);
    }
    public interface IPaymentScreenController : IDisposable
    {
        void ButtonPayClick();
        bool CanNavigateFrom();
        void NotifyPaymentScreenUpdated();
    }
    public interface IProductAssemblyChartOperationsController : IDisposable
    {
        IProductAssemblyChartModel GetAssemblyChartFor(IProduct product, bool arg2);
    }
    public interface ISubstitutionCardController : IDisposable
    {
        void AfterInitialize();
        void Reset();
    }
    public interface ITapiAllowedScreenState { }
    public interface IUpdatableSearchController : IDisposable
    {
        void Init();
    }
    public interface IUserPersonalPageController : IKeyboardController
    {
        void InitialLoadData();
    }
}
