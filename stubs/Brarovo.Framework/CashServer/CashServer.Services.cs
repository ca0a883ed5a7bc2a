// Stand-in for the product's cash-server client libraries (Brarovo.CashServer.*): namespace Brarovo.CashServer.Services,
// the service factory the front-end reaches the cash server through, and the services with the members it calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
using Brarovo.CashServer.Services.Config;
using Brarovo.CashServer.Services.Core;
using Brarovo.CashServer.Services.Data;
using Brarovo.CashServer.Services.Data.BraratroCard51;
using Brarovo.CashServer.Services.Data.BraratroCard51.Contracts;
using Brarovo.CashServer.Services.Data.Deliveries;
using Brarovo.CashServer.Services.Data.Documents;
using Brarovo.CashServer.Services.Data.LockInfo;
using Brarovo.CashServer.Services.Data.Orders;
using Brarovo.CashServer.Services.Data.PriceList;
using Brarovo.CashServer.Services.EntityBuilders.Orders;
using Brarovo.CashServer.Services.Licensing;
using Brarovo.CashServer.Services.Upgrade;
using Brarovo.Common.Services.DeliveryServices.Restrictions;
using Brarovo.Data;
using Brarovo.Framework.Common;
using Brarovo.Framework.Data;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.CafeSession;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.DocumentsCirculation;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.FrontStatus;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.LoyaltyActionsMenu;
using Brarovo.Front.Controllers.Core.Interfaces;

namespace Brarovo.CashServer.Services
{
    /// <summary>
    /// The front-end's way to the cash-server services. This stand-in hands out plain implementations (see
    /// <see cref="ServiceBag"/>): properties keep what is set, service and entity interfaces come back as plain objects.
    /// </summary>
    public class ServiceFactory
    {
        public static IServiceFactory Instance { get; set; } = ServiceBag.Create<IServiceFactory>();
    }

    public interface IServiceFactory
    {
        IApiExtensionsService ApiExtensions { get; }
        IAttendancesVerificationService AttendancesVerification { get; }
        IAutoAdditionSettingsService AutoAdditionSettings { get; }
        IBackgroundImageService BackgroundImage { get; }
        IBraratroCard51Service BraratroCard51 { get; }
        IBraratroCard51DiscountsCachingService BraratroCard51DiscountsCaching { get; }
        ICafeSessionsService CafeSessions { get; }
        ICashRegisterService CashRegister { get; }
        ICashServer CashServer { get; }
        ICheckMainCashService CheckMainCash { get; }
        IEntitiesService CommonEntities { get; }
        IConfigService Config { get; }
        ICurrentUserService CurrentUser { get; }
        IDataFactory DataFactory { get; }
        IDeliveriesService Deliveries { get; }
        IDocumentService Documents { get; }
        IEgaisFrontDocumentsService EgaisFrontDocuments { get; }
        IEntitiesService FrontEntities { get; }
        IFrontStatusService FrontStatus { get; }
        IKeyLockProcessor KeyLockProcessor { get; }
        ILicensingService License { get; }
        ILocalDevicesService LocalDevices { get; }
        ILockService Locks { get; }
        IMainCashService MainCash { get; }
        IMainCashOrderPaymentService MainCashOrderPayment { get; }
        IMessagesService Messages { get; }
        IOrderService Orders { get; }
        IPayInOutService PayInOut { get; }
        IPaymentService Payment { get; }
        IPaymentActionsService PaymentActions { get; }
        IPluginsService Plugins { get; }
        IPreliminaryOrdersService PreliminaryOrders { get; }
        IPriceListService PriceList { get; }
        IRmsConnectionService RmsConnection { get; }
        IEntitiesService ServerEntities { get; }
        IUpgradeService Upgrade { get; }
        IUserInteractionService UserInteraction { get; }
        IUsersService Users { get; }
        IVatInvoiceService VatInvoice { get; }

        List<AlcoholAndProduct> GetAlcoholAndProductsByEMarks(IEnumerable<string> marks, bool searchInStopList, bool allowNotFound, bool withAlcohol);
    }

    public interface IApiExtensionsService
    {
        IApiNotifications Notifications { get; }
        /// <summary>The plug-ins' buttons of the additional operations menu; their context is the reactive Unit value.</summary>
        IReadOnlyList<Api.Buttons.IPluginButton<object, Api.IScreenToNavigate>> PluginsMenuButtons { get; }
    }

    /// <summary>Marks a cash register's cafe session as opening or closing and tells which others are open.</summary>
    public interface IAttendancesVerificationService
    {
        CashRegistersWithOpenCafeSessionsInfo BeginClosing(Guid cashRegisterId);
        CashRegistersWithOpenCafeSessionsInfo Open(Guid cashRegisterId);
    }

    public interface IAutoAdditionSettingsService
    {
        AutoAdditionSettings TryGetAdditionSettings();
    }

    public interface IBackgroundImageService
    {
        Bitmap Image { get; }
    }

    public interface IBraratroCard51Service
    {
        bool IsAvailable { get; }
        IDisposable CheckLicenseConnectionOrGetNew();
        Task<CustomerReferrerInfo> GetCustomerReferrerInfo(AuthorizationData customerAuthData);
        Task<UserWalletsInfo> GetWalletsBalances(AuthorizationData authorizationData);
    }

    /// <summary>The loyalty service without a loyalty server: not available, and it holds no licence connection.</summary>
    public sealed class BraratroCard51Service : IBraratroCard51Service
    {
        public bool IsAvailable => false;
        public IDisposable CheckLicenseConnectionOrGetNew() => null;
        public Task<CustomerReferrerInfo> GetCustomerReferrerInfo(AuthorizationData customerAuthData) => Task.FromResult(new CustomerReferrerInfo());
        public Task<UserWalletsInfo> GetWalletsBalances(AuthorizationData authorizationData) => Task.FromResult(new UserWalletsInfo());
    }

    public interface IBraratroCard51DiscountsCachingService
    {
        void UpdateOrderSilent(IBaseOrder order);
    }

    public interface ICafeSessionsService
    {
        bool IsAllCafeSessionsClosed { get; }
        bool IsAllCafeSessionsOpen { get; }
        ICafeSession this[ICashRegister cashRegister] { get; }
        CafeSessionRelatedEntities CollectCafeSessionRelatedEntities(ICafeSession cafeSession);
        string GetCafeSessionInfo(IReadOnlyList<string> cashRegistersNames);
        IReadOnlyList<ICafeSession> GetNotClosedSessions();
        bool HasAnyOrderOnProcessing();
        bool IsCafeSessionOpen(ICashRegister cashRegister);
        IReadOnlyList<IBaseOrder> ListOfOrdersInProcessingStatusBeforeSessionClose();
        IReadOnlyList<IBaseOrder> ListOfOrdersWithWrongPaymentStatusBeforeSessionClose(ICashRegister cashRegister);
        IDisposable TryManageCafeSession(ICashRegister cashRegister, bool closing = false);
        IDisposable TryUseCafeSession(ICashRegister cashRegister);
    }

    public interface ICheckMainCashService
    {
        event EventHandler<EventArgs<string>> OnIncompatibleWithMainCashPlugins;
        event EventHandler<EventArgs<string>> OnIncompatibleWithMainCashRoutine;
    }

    /// <summary>Entities the front-end keeps (orders, reserves), the server sends (catalogs) or shares (customers).</summary>
    public interface IEntitiesService
    {
        T Get<T>(Guid id) where T : class;
        T TryGet<T>(Guid id) where T : class;
        IReadOnlyList<T> GetAll<T>() where T : class;
        IReadOnlyList<T> TryGetByIds<T>(IEnumerable<Guid> ids) where T : class;
        IReadOnlyList<T> GetAllNotDeleted<T>(Func<T, bool> filter = null) where T : class;
    }

    public interface ICurrentUserService
    {
        IUserSession ActiveSession { get; }
    }

    public interface IDataFactory
    {
        IAuthData CreateAuthData(IUser user);
    }

    public interface IDeliveriesService
    {
        IEnumerable<IDeliveryOrderEntity> GetSplitDeliveryOrders(IDeliveryOrderEntity order);
    }

    public interface IDocumentService
    {
        IReadOnlyList<Permission> GetAllDocumentActionPermissions();
        Permission GetPermissionFor(DocumentType documentType, DocumentAction action);
        IRestaurantSection GetPointOfDocumentCreationForLocalTerminal();
    }

    public interface IEgaisFrontDocumentsService
    {
        Guid? CurrentInvoice { get; set; }
        /// <summary>The documents of the alcohol system with that id: the invoice and its confirmation, if any.</summary>
        IEnumerable GetEgaisDocumentById(Guid id, EgaisDocumentTypes documentType);
        LockResult Lock(EgaisMarkConfirm document);
        void ReleaseLock(EgaisMarkConfirm document);
    }

    public interface IFrontStatusService
    {
        IFrontStatus CollectFrontStatus();
    }

    public interface IKeyLockProcessor
    {
        bool IsActive { get; }
        IDisposable SuspendEvents();
        IDisposable SuspendKeyRemovedEvents();
        void TrySubscribeToWaiterLockProcessorEvents();
    }

    public interface ILocalDevicesService
    {
        IReadOnlyList<ICashRegister> CashRegisters { get; }
        ICustomerDisplay CustomerDisplay { get; }
        ICashRegister DefaultCashRegister { get; }
        ILocalTerminal LocalTerminal { get; }
    }

    public interface ILockService
    {
        ILockHolder GetLock(ILockedObjectsToken token, IEnumerable<ILockable> lockables);
        ILockHolder GetLock(ILockedObjectsToken token, bool waitUntilLocked, params ILockable[] entitiesToLock);
        ILockHolder GetLock(ILockedObjectsToken token, bool waitUntilLocked, IEnumerable<ILockable> entitiesToLock);
    }

    public interface ILockServiceDebugInfoProvider
    {
        IReadOnlyDictionary<Guid, int> GetCurrentLocksCounts();
        Guid[][] GetCurrentLockGroups();
    }

    public interface IMainCashService
    {
        bool IsMainCash { get; }
        bool IsConnected { get; }
        event EventHandler<MainCashConnectionStatusChangedEventArgs> OnMainCashConnectionStatusChanged;
    }

    public interface IMainCashOrderPaymentService
    {
        bool NeedToSplit(Guid orderId);
    }

    public interface IMessagesService
    {
        void AddWarningMessage(string message, string source, TimeSpan lifetime, bool showPopup);
        void MarkRead();
    }

    public interface IOrderService
    {
        bool CanEditOrderWithFiscalizationError(IBaseOrderEntity order);
        IBaseOrderEntity GetFirstOpenedProblemPaymentOrder(IEnumerable<Guid> cashRegisterIds, IEnumerable<IBaseOrderEntity> orders);
        IBaseOrderEntity GetFirstOpenedProblemPrepayOrder(IEnumerable<Guid> cashRegisterIds, IEnumerable<IBaseOrderEntity> orders);
        IReadOnlyCollection<OrderPaymentInfo> GetOrdersList(IBaseOrderBuilder order, IUser user, ICashRegister cashRegister, bool forPayment, ILockedObjectsToken token,
            CallerDeterminator callerDeterminator = null, ICashRegister cashRegisterForReturnCheque = null);
        decimal GetResultSum(IBaseOrder order);
        IRestaurantSection TryGetFastFoodSection();
        bool HasEditPermissions(IBaseOrder order, IUser user);
        bool NeedToSplitOrderBySettings(IGroup group);
        void PrintDelayedItems(IBaseOrderBuilder order, ILockedObjectsToken token, IEnumerable<Guid> itemIds = null);
        void RecalculatePrepayAndDeposit(IEnumerable<IBaseOrderBuilder> orders, ILockedObjectsToken token);
    }

    public interface IPayInOutService
    {
        RemotePaymentCheckResult IsRemotePaymentPossible();
    }

    public interface IPaymentService
    {
        IPaymentType[] GetAvailablePayments(IBaseOrder order, IReadOnlyDictionary<string, decimal> currencyRates);
        IReadOnlyList<IConfigurablePaymentType> GetConfigurablePaymentTypes();
    }

    public interface IPaymentActionsService
    {
        void OnNavigatingToPaymentScreen(Guid orderId, ILockedObjectsToken token);
    }

    public interface IPluginsService : IDisposable
    {
    }

    public interface IPreliminaryOrdersService
    {
        bool IsPreliminaryOrdersScreenEnabled { get; }
    }

    public interface IPriceListService
    {
        decimal GetPrice(IProduct product, IProductSize productSize, IClientPriceCategory priceCategory, Guid? priceListDocumentId);
    }

    public interface IRmsConnectionService
    {
        IObservable<Tuple<ServiceProviders.ConnectionScanner.ConnectionStatus, ServiceProviders.ConnectionScanner.ConnectionResult>> CurrentState { get; }
    }

    public interface IUpgradeService
    {
        ServerUpgradeStatus ServerStatus { get; }
    }

    /// <summary>Questions and messages the cash server puts to the user; the front-end implements it.</summary>
    public interface IUserInteractionService
    {
        void ShowOk(string message, string title);
        void SendErrorMessageAsync(string message);
        void SendErrorMessage(string message);
        void SendWarningMessage(string message, TimeSpan? autoCloseTimeout = null, string autoCloseReason = null);
        bool SendTrueFalseRequest(string title, string description, string trueResponseTitle, string falseResponseTitle);
        bool SendYesNoRequest(string title, string description, string yesResponseTitle = null, string noResponseTitle = null);
        bool SendConfirmationWithTimeOut(string title, string description, string firstButtonText, string secondButtonText, string autoCloseReason,
            TimeSpan? autoCloseTimeout, bool? defaultResult = false);
        bool? SendConfirmRequest();
    }

    public interface IUsersService
    {
        UserStartPage StartPage { get; set; }
        OrdersViewMode OrdersView { get; set; }
        IObservable<PersonalSessionsChange> PersonalSessionsChanged { get; }
        string AuthForKDSScreen(IUser user);
        bool HasPersonalSession(IUser user);
        void Logout();
        void OpenPersonalSession(IUser user, DateTime dateTime, IRole role);
    }

    public interface IVatInvoiceService
    {
        bool IsEInvoiceEnabled { get; }
        Tuple<string, DateTime> GetDocumentNumberAndTime(int orderNumber, ICafeSession cafeSession, DateTime? documentTime);
    }

    public interface IReportCashChequeService
    {
    }

    public class ReportCashChequeService : IReportCashChequeService
    {
    }
}

namespace Brarovo.CashServer.Services.Licensing
{
    /// <summary>The licence of the terminal. The stand-in licence server refuses every module.</summary>
    public interface ILicensingService
    {
        bool IsMultiQtyMarksActive { get; }
        Guid? GetCrmOrganizationId();
        DateTime? GetModuleExpireDate(LicensingModule module);
        Task<IDisposable> GetSingularConnections(int[] moduleIds);
        bool IsModulePresent(int moduleId);
        bool IsRegionalFeatureAllowed(RegionalFeatureId featureId);
        bool IsServerLockedByDemoRestrictions();
        bool IsSplitBillBetweenGuestsActive();
    }

    /// <summary>The stand-in licence server: it always refuses. No connection is granted, no module has an expiry date,
    /// no module or feature is present, and the server is locked by the demo restrictions.</summary>
    public sealed class RefusingLicensingService : ILicensingService
    {
        public bool IsMultiQtyMarksActive => false;
        public Guid? GetCrmOrganizationId() => null;
        public DateTime? GetModuleExpireDate(LicensingModule module) => null;
        public Task<IDisposable> GetSingularConnections(int[] moduleIds) => throw new InsufficientLicenseException("The licence server refuses every module.");
        public bool IsModulePresent(int moduleId) => false;
        public bool IsRegionalFeatureAllowed(RegionalFeatureId featureId) => false;
        public bool IsServerLockedByDemoRestrictions() => true;
        public bool IsSplitBillBetweenGuestsActive() => false;
    }

    public class InsufficientLicenseException : Exception
    {
        public InsufficientLicenseException(string rejectMessage) : base(rejectMessage)
        {
            RejectMessage = rejectMessage;
        }

        public string RejectMessage { get; }
    }
}

namespace Brarovo.Licensing.Core
{
    public static class ModuleId
    {
        public static string GetName(int moduleId) => "Module " + moduleId;
    }
}
