// Stand-in for the product's model interfaces library (Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces):
// only the members the front-end calls, typed as its callers use them.
using Brarovo.CashServer.Services.Api;
using Brarovo.CashServer.Services.Config;
using Brarovo.CashServer.Services.Core;
using Brarovo.CashServer.Services.Data;
using Brarovo.CashServer.Services.Data.BraratroCard51;
using Brarovo.CashServer.Services.Data.BraratroCard51.Contracts;
using Brarovo.CashServer.Services.Data.Deliveries;
using Brarovo.CashServer.Services.Data.Discounts;
using Brarovo.CashServer.Services.Data.Documents;
using Brarovo.CashServer.Services.Data.Hardware;
using Brarovo.CashServer.Services.Data.LockInfo;
using Brarovo.CashServer.Services.Data.Orders;
using Brarovo.CashServer.Services.Data.PreliminaryOrders;
using Brarovo.CashServer.Services.Data.PriceList;
using Brarovo.CashServer.Services.Data.ReportSettings.CustomReports;
using Brarovo.CashServer.Services.EntityBuilders.Orders;
using Brarovo.Data;
using Brarovo.Framework.Common.CardProcessor;
using Brarovo.Framework.Common.Search;
using Brarovo.Front.Common.MessageBox;
using Brarovo.Front.Common.MvcFramework.ModelInterfaces;
using Brarovo.Front.Common.Settings;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.BraratroCard51;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Buttons;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.CafeSession;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.ClientCardBinding;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.CompoundOrderItems;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.CurrentOrders;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Deliveries;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Discount;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.DocumentsCirculation;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Egais;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Extensions;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.FrontStatus;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Hardware;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Hardware.CashRegisters;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Keyboard;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Kitchen;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.LoyaltyActionsMenu;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.MoveDishesToAnotherGuest;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Orders;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Payment;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.ProductAssemblyChart;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.ProductStocks;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Products;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Products.Menus;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.QuantityChanger;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Reserves;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Search;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Sections;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Settings;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Settings.CustomReports;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.SplashScreen;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.TimeManagement;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.ValueInput;
using Brarovo.Front.Controllers.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows.Media;

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces
{
    public class CreateNewAddressModel
    {
        public string Line1 { get; set; }
        public string Line2 { get; set; }
        public string House { get; set; }
        public string AdditionalInfo { get; set; }
        public string Building { get; set; }
        public string Doorphone { get; set; }
        public string Entrance { get; set; }
        public string ExternalCartographyId { get; set; }
        public string Flat { get; set; }
        public string Floor { get; set; }
        public string Index { get; set; }
        public string Region { get; set; }
        public string StreetName { get; set; }
        public string CityName { get; set; }
        public string HintTitle { get; set; }
        public string HintSubtitle { get; set; }
        public string Distance { get; set; }
        public bool IsMain { get; set; }
        public Guid StreetId { get; set; }
    }
    public class CreateNewStreetModel
    {
        public string Name { get; set; }
        public ICity City { get; set; }
    }
    public interface IActiveSessionModel : IDisposable
    {
        IUser CurrentUser { get; }
        IReadOnlyCollection<Permission> CurrentUserPermissions { get; }
        bool IsPersonalSessionOpened { get; }
        IUser LastUser { get; }
    }
    public interface IAdditionalOperationsModel : IDisposable
    {
        IPersonalInformationModel PersonalInformation { get; }
    }
    public interface IAddressModel : IDisposable
    {
        string AdditionalInfo { get; }
        string Building { get; }
        string CityName { get; }
        string Distance { get; }
        string Doorphone { get; }
        string Entrance { get; }
        string ExternalCartographyId { get; }
        string Flat { get; }
        string Floor { get; }
        string HintSubtitle { get; }
        string HintTitle { get; }
        string House { get; }
        string Index { get; }
        bool IsMain { get; }
        string Line1 { get; }
        string Line2 { get; }
        string Region { get; }
        string StreetName { get; }
        string StringView { get; }
    }
    public interface IAddressSearchRuDaDataModel : IDisposable { }
    public interface IAllKitchenProductsWrapperModel : IDisposable
    {
        IAllKitchenProductsModel GetModel();
        void ReleaseModel();
    }
    public interface IAllOrdersModel : IDisposable
    {
        bool ClosedOrdersContainsId(Guid closedOrderId);
        IReadOnlyObservableCollection<IClosedOrderBaseModel> CurrentClosedOrders { get; }
        IEnumerable<IOpenedOrderInfoModel> CurrentOpenedOrders { get; }
        IReadOnlyCollection<IDocumentEntity> CurrentUserVisibleDocuments { get; }
        IClosedOrderBaseModel GetClosedOrderById(Guid closedOrderId);
        IOrderModel GetOrderDisposable(IBaseOrderEntity orderEntity);
        IOpenedOrderInfoModel SelectedOrderInfo { get; set; }
        IOpenedOrderInfoModel TryGetOpenedOrderInfoById(Guid id);
    }
    public interface IAllProductsModel : IDisposable
    {
        IEnumerable<IProductModel> GetAllProducts();
        IDisposable TrackProductBatchesExpirationInfo();
    }
    public interface IAllWaiterOrdersModel : IDisposable { }
    public interface IAllWaitersModel : IDisposable
    {
        bool CanEditOrderWithFiscalizationErrorSetting { get; set; }
        bool IsTabsByWaiterActive { get; set; }
        ManageOrdersMode Mode { get; set; }
        IWaiterModel SelectedWaiter { get; set; }
    }
    public interface IAmountEditModel : IDisposable
    {
        IContainer CurrentContainer { get; }
        IInputValueModel InputValue { get; }
        bool PrintBarcodeLabelRequired { get; }
    }
    public interface IAuthCardModel
    {
        IUser User { get; }
    }
    public interface IBarcodeMessageBoxModel : IMessageBoxModel<(BarcodeMessageBoxVariants, string)> { }
    public interface IBarcodeModel : IDisposable
    {
        IMenuModel Menu { get; }
    }
    public interface IBraratroCard51UserWalletsInfoModel : IDisposable { }
    public interface IBraratroCard5CertificateActivationModel : IDisposable { }
    public interface IBraratroCard5VerificationModel : IDisposable { }
    public interface IBraratroCardCertificateInfoModel : IDisposable { }
    public interface IButtonItemModel<T>
    {
        T Object { get; }
        string Name { get; }
        bool Selected { get; }
        string GetInfoForLog();
    }
    public interface ICafeSetupModel : IDisposable
    {
        ICafeSessionSettings CafeSessionSettings { get; }
    }
    public interface ICancelCauseChooseModel : IDisposable
    {
        bool Result { get; }
    }
    public interface ICardReaderConfigurationModel : IDisposable { }
    public interface IChangeModel : IDisposable { }
    public interface IChequeAdditionalInfoViewModel : IDisposable
    {
        string Email { get; }
        bool IsValidInput { get; }
        bool NeedEmail { get; }
        bool NeedReceipt { get; }
        bool NeedSMS { get; }
        string Phone { get; }
        string RetailAddress { get; }
    }
    public interface IChooserModel : IDisposable { }
    public interface IClosedOrderBaseModel
    {
        Guid Id { get; }
    }
    public interface IClosedOrderDetailsViewModel : IDisposable { }
    public interface IClosedOrderInfoModel
    {
        IBaseOrder BaseOrder { get; }
        DateTime CloseTime { get; }
        bool HasFiscalPayments { get; }
        bool IsFastFoodOrder { get; }
        int Number { get; }
        string SectionName { get; }
        decimal Sum { get; }
        int TableNumber { get; }
        string WaiterName { get; }
    }
    public interface ICommentModel
    {
        string Comment { get; }
    }
    public interface ICookedProductsModel
    {
        bool CanShowPopup { get; }
        void NotifyPopupClosed();
        void NotifyPopupOpened();
        IReadOnlyCollection<IKitchenOrderItemModel> VisibleCookedProducts { get; }
    }
    public interface ICookingItemModel
    {
        IProductSize ProductSize { get; }
    }
    public interface ICorrectionChequeFfd10Model : IDisposable { }
    public interface ICorrectionChequeModel : IDisposable
    {
        IDynamicRegionModel DynamicRegion { get; }
    }
    public interface ICouponEditModel : IDisposable { }
    public interface ICurrentCafeSessionOrderDetailsModel : IDisposable { }
    public interface ICurrentCafeSessionOrdersModel : IDisposable { }
    public interface ICustomReportSettingsWizardModel : IDisposable { }
    public interface ICustomerAdditionalInfoModel : IDisposable
    {
        string Email { get; set; }
        IList<ICustomerEmailModel> Emails { get; }
    }
    public interface ICustomerBlackListInfoEditModel { }
    public interface ICustomerEditModel : IDisposable
    {
        ICustomerModel Customer { get; }
        IClientPriceCategory PriceCategory { get; }
        CustomerType Type { get; }
    }
    public interface ICustomerEmailModel
    {
        string Email { get; }
        bool IsMain { get; set; }
    }
    public interface ICustomerInBlackListWarningModel { }
    public interface ICustomerModel : IDisposable
    {
        ICustomerEntity BaseCustomer { get; }
        CustomerDiscountCard CardInfo { get; }
        string CounteragentAccountingReasonCode { get; }
        string CounteragentAddress { get; }
        string CounteragentCode { get; }
        string CounteragentFullAddressCity { get; }
        string CounteragentFullAddressCountry { get; }
        string CounteragentFullAddressHouse { get; }
        string CounteragentFullAddressPostCode { get; }
        string CounteragentFullAddressRegion { get; }
        string CounteragentFullAddressStreet { get; }
        Guid Id { get; }
        bool IsNew { get; }
        ICustomerEmailModel MainEmail { get; }
        string Name { get; }
    }
    public interface ICustomerReadOnlyInfoModel : IDisposable { }
    public interface ICustomerReferrerEditModel : IDisposable { }
    public interface IDateNumpadModel
    {
        IValueInputModel ValueInput { get; }
    }
    public interface IDeliveriesModel : IDisposable
    {
        bool CanEditOrderWithFiscalizationErrorSetting { get; set; }
    }
    public interface IDeliveryWithClosedOrderModel : IClosedOrderDetailsViewModel { }
    public interface IDeliveryWithOpenedOrderEditModel : IDisposable
    {
        IMenuModel Menu { get; }
        IProductSearchModel ProductSearch { get; }
    }
    public interface IDiscountsEditModel : IDisposable { }
    public interface IDishModel
    {
        bool CanSetMark();
        bool IsForPurchase { get; }
        bool UseBalanceForSell { get; }
    }
    public interface IDisposeModel : IDisposable { }
    public interface IDocumentEditModel : IDisposable
    {
        IMenuModel Menu { get; }
    }
    public interface IDonationModel : IDisposable { }
    public interface IDynamicRegionModel
    {
        IProductTreeFilter Filter { get; }
    }
    public interface IEInvoiceEditModel : IDisposable
    {
        string CigCode { get; }
        string CupCode { get; }
        ICustomerModel Customer { get; }
        bool IsPA { get; }
        bool IsSplitVat { get; }
        string PaDocumentNumber { get; }
        PaCompanyDocumentType PaDocumentType { get; }
        bool PrintReceiptCheque { get; }
    }
    public interface IEgaisIncomingInvoiceItemEditModel : IDisposable
    {
        IReadOnlyCollection<IProductModel> Filter { get; }
    }
    public interface IEgaisIncomingInvoicesModel : IDisposable { }
    public interface IEmergencyOperationsModel : IDisposable { }
    public interface IEmployeesAttendancesModel : IDisposable
    {
        IAttendancesTimeIntervalModel TimeInterval { get; }
    }
    public interface IEnvironmentInfoModel : IDisposable
    {
        bool IsServerAvailable { get; }
    }
    public interface IExternalCompanySearchModel : IDisposable { }
    public interface IFastMenuModel { }
    public interface IFutureDeliveriesModel : IDisposable
    {
        bool IsHasNewFutureOrdersItems { get; set; }
    }
    public interface IGenericNumpadModel : IDisposable
    {
        int? AmountSelected { get; }
        INumberValueInputModel NumberValueInput { get; }
        bool ShowNumpad { get; }
    }
    public interface IGroupSettingsModel : IDisposable
    {
        bool EntryCardEnabled { get; }
        EntryCardMode EntryCardMode { get; }
        bool IsTabMode { get; }
        CashServerRoutine Routine { get; }
    }
    public interface IHardwareCashRegisterEditModel : IDisposable { }
    public interface IHardwareExternalScalesEditModel : IDisposable { }
    public interface IHardwareListModel : IDisposable { }
    public interface IHardwareNullCashRegisterEditModel : IDisposable { }
    public interface IHardwareNullPrinterEditModel : IDisposable { }
    public interface IHardwareNullScalesEditModel : IDisposable { }
    public interface IHardwarePrinterEditModel : IDisposable { }
    public interface IHardwareScalesEditModel : IDisposable { }
    public interface IHardwareVirtualCashRegisterEditModel : IDisposable { }
    public interface IInputValueModel
    {
        decimal DecimalValue { get; }
        decimal FractionalMaxValue { get; set; }
        NumberValueInputModelMode Mode { get; set; }
    }
    public interface IInventoryAmountEditModel : IDisposable { }
    public interface IKitchenProductsFilterEditModel : IDisposable { }
    public interface IKzRefundChequeInfoModel { }
    public interface IListInfoModel : IDisposable { }
    public interface ILoadingScreenModel : IDisposable { }
    public interface ILoginModel : IDisposable
    {
        BlockPageType BlockPage { get; }
        ImageSource BrarovoImage { get; set; }
    }
    public interface IManualLinkCashDrawersModel : IDisposable { }
    public interface IManualResetLocksModel : IDisposable { }
    public interface IMenuModel
    {
        IDynamicRegionModel DynamicRegion { get; }
        IFastMenuModel FastMenu { get; }
    }
    public interface IMessageBoxModel
    {
        string Title { get; set; }
        string Message { get; set; }
        string LeftButtonContent { get; set; }
        string MiddleButtonContent { get; set; }
        string RightButtonContent { get; set; }
        string MiddleButtonAutoId { get; set; }
        string RightButtonAutoId { get; set; }
        TimeSpan? AutoCloseTimeout { get; set; }
    }
    public interface IMessageBoxModel<T> : IMessageBoxModel
    {
        T LeftButtonResult { get; set; }
        T MiddleButtonResult { get; set; }
        T RightButtonResult { get; set; }
        T DefaultResult { get; set; }
        string AutoCloseReason { get; set; }
        string LeftButtonAutoId { get; set; }
        bool SetKeyboadFocusToDefaultButton { get; set; }
    }
    public interface IMessageBoxState { }
    public interface IMessagesModel : IDisposable { }
    public interface IModelFactory : IDisposable
    {
        IChooserModel<T> GetChooser<T>();
        IChooserModel<T> GetChooser<T>(IEnumerable<IButtonItemModel<T>> items);
        IChooserModel<T> GetChooser<T>(IEnumerable<T> items, Func<T, string> nameFunc, int maxColumns = 0);
        IMessageBoxModel<T> MessageBox<T>();
        IChangeModel GetChange<TOption>(string currentCurrencySum, string additionalCurrenciesSum, IChooserModel<TOption> options);
        IStringSearchModel<T, TModel> GetStringSearch<T, TModel>(IEnumerable<T> itemsSource, SearchAlgorithm<T> searchAlgorithm, bool isSearchOnlyByStartsWith, bool isAllowEmptySearchString, Func<TModel, string> getStringSearchDetailedInfo, Func<SearchMatches<T>, TModel> createSearchResultItem, string title, string createNewFormat = null, string cancelButtonText = null, bool allowCreate = false, bool isAllowExactMatch = false, bool useCaseSensitiveFiltering = false, bool isResultListVisible = false, bool showSearchResultHints = false, Func<TModel, bool> whereFunc = null, Func<T, bool> selectItemFunc = null, IDeliveryModel delivery = null, bool isVisibleSkipButton = false, bool isVisibleOfflineButton = false, bool isAddButtonWithDialog = false, bool needAlwaysShowSearchDetailedInfo = false);
        IStringSearchModel<T, TModel> GetStringSearch<T, TModel>(IEnumerable<T> itemsSource, SearchAlgorithm<T> searchAlgorithm, bool isSearchOnlyByStartsWith, bool isAllowEmptySearchString, Func<TModel, string> getStringSearchDetailedInfo, Func<SearchMatches<T>, TModel> createSearchResultItem, string title, string createNewFormat, int columnsCount, string cancelButtonText, bool allowCreate, bool isAllowExactMatch, bool useCaseSensitiveFiltering, bool isResultListVisible, bool showSearchResultHints);
        IStringSearchModel<T, TModel> GetStringSearch<T, TModel>(IEnumerable<T> itemsSource, SearchAlgorithm<T> searchAlgorithm, bool useCreditCardNumbersFilter, bool showOnlyFirstSearchResult, Func<TModel, string> getStringSearchDetailedInfo, Func<SearchMatches<T>, TModel> getSearchResult, string title, string newCustomerButtonTitle, IEnumerable<T> loopItemsSource, bool isVisibleSkipButton, bool reloadButtonVisible, bool highlightMatchFirstWord = false, Func<TModel, bool> whereTailFilter = null, Func<string, string> searchQueryFilter = null, string loopItemTag = null, bool showSearchString = false, int columnsCount = 0, Func<string, bool> cannotBeEmptyValidator = null, bool changeOnTextChanged = false);
        IStringSearchModel<T, TModel> GetAddressSearchRuDaData<T, TModel>(IEnumerable<T> itemsSource, SearchAlgorithm<T> searchAlgorithm, bool isSearchOnlyByStartsWith, bool isAllowEmptySearchString, Func<TModel, string> getStringSearchDetailedInfo, Func<SearchMatches<T>, TModel> createSearchResultItem, string title, ICustomerModel customer, string customButtonTitle, int columnsCount, string cancelButtonText, bool isVisibleEditButton, bool allowCreate, bool isAllowExactMatch, bool useCaseSensitiveFiltering, bool isSearchLineHidden, bool isVisibleItemEditButton, bool isManuallySearch = false);
        StringSearchModel<T> GetSearchResultItem<T>(SearchMatches<T> matches, Func<T, string> getName, bool highlight = false);
        IActiveSessionModel ActiveSession { get; }
        IAllOrdersModel AllOrders { get; }
        IAllProductsModel AllProducts { get; }
        IAllWaitersModel AllWaiters { get; }
        IBarcodeMessageBoxModel BarcodeMessageBox();
        ICafeSetupModel CafeSetup { get; }
        ICookedProductsModel CookedProducts { get; }
        ICustomerModel CreateCustomerModel(ICustomerEntity baseCustomer, PersonalDataProcessingSettings personalDataProcessingSettings);
        IDeliveryModel CreateDelivery(IDeliveryOrderEntity order, ICustomerEntity customer);
        IReserveModel CreateReserve(IReserveEntity reserve, ICustomerEntity customer);
        IDeliveriesModel Deliveries { get; }
        IEnvironmentInfoModel EnvironmentInfo { get; }
        IFutureDeliveriesModel FutureDeliveries { get; }
        IAdditionalOperationsModel GetAdditionalOperations(Func<bool> hasOldPluginsConfigPagesEvaluator);
        IAddressModel GetAddressModel(IAddressModel address, string title);
        IAllKitchenProductsWrapperModel GetAllKitchenProductsWrapper();
        IAllWaiterOrdersModel GetAllWaiterOrders(IWaiterModel waiter);
        IAmountEditModel GetAmountEdit(IOrderItemComboModel combo);
        IAmountEditModel GetAmountEdit(IOrderItemCompoundModel compound);
        IAmountEditModel GetAmountEdit(IOrderItemProductModel product);
        IAmountEditModel GetAmountEdit(IProduct product, decimal amount, bool canDisablePrintBarcodeLabel);
        IAmountEditModel GetAmountEdit(IProduct dish, decimal currentAmount, decimal minimumAmount, decimal maximumAmount, bool isInteger);
        IAttendanceEditModel GetAttendanceEdit(IAttendanceModel attendanceModel, ITimeIntervalModel timeIntervalModel, IUser user);
        IBarcodeModel GetBarcode(ISectionModel section);
        IBraratroCard51AuthModel GetBraratroCard51Auth();
        IBraratroCard51AuthByPhotoModel GetBraratroCard51AuthByPhoto(bool createGuestIfNotFound);
        IBraratroCard51PaymentModel GetBraratroCard51Payment(decimal maxPaymentSum, decimal initialSum, decimal? bonusesSum, bool setExactSum);
        IBraratroCard51UserWalletsInfoModel GetBraratroCard51UserWalletsInfo(UserWalletsInfo userWalletsInfo);
        IBraratroCard5CertificateActivationModel GetBraratroCard5CertificateActivation(IBaseOrder order, AuthorizationData authData);
        IBraratroCard5VerificationModel GetBraratroCard5Verification(IBaseOrder order, string phoneNumber, string currentVerificationCode, int initialTimeoutSec);
        IBraratroCardCertificateAuthModel GetBraratroCardCertificateAuth();
        IBraratroCardCertificateInfoModel GetBraratroCardCertificateInfo(CertificateInfo certificateInfo);
        ICafeSessionInfoModel GetCafeSessionInfo(ICafeSession cafeSession, ICafeSessionSettings cafeSessionSettings, CafeSessionRelatedEntities relatedEntities, ILockedObjectsToken lockedObjectsToken);
        ICardReaderConfigurationModel GetCardReaderConfiguration();
        IChequeAdditionalInfoViewModel GetChequeAdditionalInfo(ChequeReceiveType chequeOptions, string chequeDefaultEmail, ChequeAdditionalInfo chequeInfo, bool isVirtualCashRegister, bool needPrintReceipt);
        IClientCardInputModel GetClientCardInput(string requiredCardTrack);
        ICloseCafeSessionModel GetCloseCafeSession(ICloseCafeSessionWizardModel closeCafeSessionWizardModel, ICafeSessionInfoModel cafeSessionInfoModel);
        ICloseCafeSessionWizardModel GetCloseCafeSessionWizard(ICafeSessionSettings cafeSessionSettings, ICashRegister cashRegister);
        IClosedOrderDetailsViewModel GetClosedOrderDetailsView(IClosedOrderBaseModel closedOrder, IReadOnlyObservableCollection<IClosedOrderBaseModel> filteredOrdersNavigation);
        ICommodityMarkEditModel GetCommodityMarkEditModel(IClosedOrderBaseModel order, IProduct returnProduct);
        ICommodityMarkEditModel GetCommodityMarkEditModel(ICorrectionChequeItemModel correctionChequeItemModel, IReadOnlyList<ICorrectionChequeItemModel> correctionChequeItems, bool isDeleteMark, int minMarksCount, int maxMarksCount);
        ICommodityMarkEditModel GetCommodityMarkEditModel(IBaseOrder order, IDishOrderEntry dishOrderEntry, IProductOrderItem parentOrderItem, bool canBeIgnored, bool isDeleteMark, IReadOnlyCollection<string> intermediateMarkBarcodes, bool isSingleScanMode, int minMarksCount, int maxMarksCount);
        ICorrectionChequeFfd10Model GetCorrectionChequeFfd10Model(ICashRegister cashRegister);
        ICorrectionChequeModel GetCorrectionChequeModel(ICashRegister cashRegister);
        ICouponEditModel GetCouponEditModel(IOrderModel order, ILoyaltyModel loyalty);
        IAttendancesTimeIntervalModel GetCurrentAttendancesTimeInterval();
        ICurrentCafeSessionOrderDetailsModel GetCurrentCafeSessionOrderDetailsModel(Guid orderId);
        ICurrentCafeSessionOrdersModel GetCurrentCafeSessionOrders();
        ICurrentClosedOrdersModel GetCurrentClosedOrders();
        ICurrentDocumentsModel GetCurrentDocuments();
        ICurrentOpenOrdersModel GetCurrentOpenOrders();
        ICurrentPreliminaryOrdersModel GetCurrentPreliminaryOrders();
        ICustomReportSettingsWizardModel GetCustomReportSettingsWizard(string title, CustomReportSettings settings, bool canCancelSettings, bool canSelectPeriod);
        ICustomerAdditionalInfoModel GetCustomerAdditionalInfoModel(ICustomerModel customerModel, PersonalDataProcessingSettings settings);
        ICustomerEditModel GetCustomerEdit(ICustomerEntity customer, PersonalDataProcessingSettings settings);
        ICustomerReadOnlyInfoModel GetCustomerReadOnlyInfo(ICustomerEntity customer, IBaseOrderBuilder orderBuilder, bool canUnbindCustomer, UserWalletsInfo userWalletsInfo, PersonalDataProcessingSettings settings);
        ICustomerReferrerEditModel GetCustomerReferrerEditModel(ILoyaltyModel loyalty, AuthorizationData customerAuthData);
        DateTime GetDateNumpadEdit(DateTime selectedDate, string title, string okBtnText, string cancelBtnText);
        IDateTimeEditModel GetDateTimeEdit(DateTime selectedDate);
        IDateTimeEditModel GetDateTimeEdit(DateTime selectedDate, DateTime minDate);
        IDateTimeEditModel GetDateTimeEdit(DateTime time, DateTime minDate, string errMsg);
        IDateTimeEditModel GetDateTimeEdit(DateTime time, string switchButtonText, DateTime minDate);
        IDateTimeEditModel GetDateTimeEdit(DateTime selectedDate, DateTime minDate, DateTime maxDate, string okBtnText, string cancelBtnText);
        IDeliveryIntervalsDateTimeEditModel GetDeliveryIntervalsDateTimeEdit(DateTime time, DateTime minDate, Either<IDeliveryModel, bool> arg3);
        IDeliveryOrderTypeChooserModel GetDeliveryOrderTypeChooser(IOrderType[] availableOrderTypes, IOrderType[] preSelectedOrderTypes);
        IDeliveryProblemDataEditModel GetDeliveryProblemDataEdit(bool hasProblem, string problemComment, string rideStatusProblemComment);
        IDeliveryWithClosedOrderModel GetDeliveryWithClosedOrder(IDeliveryModel model, bool allowReturn);
        IDeliveryWithOpenedOrderEditModel GetDeliveryWithOpenedOrderEdit(IDeliveryModel model);
        IDigitStringValueInputModel GetDigitStringValueInput();
        IDigitStringValueInputModel GetDigitStringValueInput(int maxLength, bool arg2);
        IDiscountsEditModel GetDiscountsEdit(IOrderModel order, IDeliveryModel delivery, ILoyaltyModel loyalty, DiscountsEditType discountsEditType, ISplitByDishInfo splitByDishInfo, Guid? guestId, PaymentSplitMode? paymentSplitMode);
        IDocumentModel GetDocument(IDocumentEntity document);
        IDocumentEditModel GetDocumentEdit(IDocumentModel document);
        IDonationModel GetDonation(IBaseOrderBuilder order);
        IEInvoiceEditModel GetEInvoiceEditModel(ICustomerModel customerModel, bool canShowCustomersButton, bool canShowCancelEinvoiceButton, bool defaultPrintReceiptCheque, bool isExistingCompany, bool isPrintReceiptChequeVisible, bool isSplitVat, bool isPaVisible, PaCompanyDetails paCompanyDetails, bool isSplitVatVisible);
        IEditClosedOrderPaymentsModel GetEditClosedOrderPaymentsModel(IBaseOrder baseOrder, IMoneyValueInputModel moneyValueInputModel);
        IEgaisIncomingInvoiceEditModel GetEgaisIncomingInvoiceEdit(EgaisIncomingInvoice retrievedInvoice, EgaisMarkConfirm retrievedMarkConfirm);
        IEgaisIncomingInvoiceItemEditModel GetEgaisIncomingInvoiceItemEdit(IEgaisIncomingInvoiceItemInfoModel item, EgaisMarkConfirm markConfirm);
        IEgaisIncomingInvoicesModel GetEgaisIncomingInvoices();
        IEgaisMarkUnsealModel GetEgaisMarkUnsealModel();
        IEmergencyOperationsModel GetEmergencyOperations(IReadOnlyList<ICafeSession> arg1);
        ISettingsStepModelBase GetEmployeeAttendancesSettingsStep();
        IEmployeesAttendancesModel GetEmployeesAttendances();
        IErrorReportFormModel GetErrorReportForm(string exception, string previousSteps, int hResult);
        IExtendedNumericInputModel GetExtendedNumericInput(string title, string hint, Dictionary<InputTypes, string> inputTypeHints, bool enableCardSlider, DecimalInputDialogSettings decimalInputDialogSettings, string okBtnText, string cancelBtnText);
        IExternalCompanySearchModel GetExternalCompanySearch(EInvoiceCountryType countryType);
        IFrontStatusModel GetFrontStatus(IFrontStatus frontStatus);
        IGenericNumpadModel GetGenericNumpad(int? minValue, int? maxValue, string minValueValidationContentTemplate, string maxValueValidationContentTemplate, string title);
        IGenericNumpadModel GetGenericNumpad(int? minValue, int? maxValue, string minimumCommonCountMessageTemplate, string maximumCommonCountMessageTemplate, string title, bool allowZeroValue);
        IGenericNumpadModel GetGenericNumpad(int? min, int? max, string emptyErrorMessage, string maxOverflowMessage, string title, bool isDecimalPointEnabled, string okBtnText, string cancelBtnText);
        IHardwareCashRegisterEditModel GetHardwareCashRegisterEditModel(IHardwareInfo hardwareInfo, AgentPostResult settings);
        IHardwareExternalScalesEditModel GetHardwareExternalScalesEditModel(IHardwareInfo hardwareInfo);
        IHardwareListModel GetHardwareListModel();
        IHardwareNullCashRegisterEditModel GetHardwareNullCashRegisterEditModel(IHardwareInfo hardwareInfo);
        IHardwareNullPrinterEditModel GetHardwareNullPrinterEditModel(IHardwareInfo hardwareInfo);
        IHardwareNullScalesEditModel GetHardwareNullScalesEditModel(IHardwareInfo hardwareInfo);
        IHardwarePrinterEditModel GetHardwarePrinterEditModel(IHardwareInfo hardwareInfo);
        IHardwareScalesEditModel GetHardwareScalesEditModel(IHardwareInfo hardwareInfo);
        IHardwareVirtualCashRegisterEditModel GetHardwareVirtualCashRegisterEditModel(IHardwareInfo hardwareInfo);
        IInventoryAmountEditModel GetInventoryAmountEdit(IProduct product, ContainerMeasurementInfo measurementInfo);
        IKeyboardModel GetKeyboard(string text, bool acceptsReturn, int maxLength, bool capitalize, bool isPassword, string title, bool enableCardSlider, bool enableBarcode, string okBtnText, string cancelBtnText);
        IKitchenProductsByColumnsModel GetKitchenProductsByOrder(IAllKitchenProductsModel allKitchenProductsModel);
        IKitchenProductsByProductsModel GetKitchenProductsByProducts(IAllKitchenProductsModel allKitchenProductsModel);
        IKitchenProductsByColumnsModel GetKitchenProductsByServe(IAllKitchenProductsModel allKitchenProductsModel);
        IKitchenProductsByStatusModel GetKitchenProductsByStatus(IAllKitchenProductsModel allKitchenProductsModel);
        IKitchenProductsFilterEditModel GetKitchenProductsFilterEdit(IAllKitchenProductsModel allKitchenProducts);
        IKzRefundChequeInfoModel GetKzRefundChequeInfoModel();
        IListInfoModel GetListInfo(string title, string text, IList<string> items);
        ILoadingScreenModel GetLoadingScreen();
        ILoginModel GetLogin();
        IMagnetCardListenerModel GetMagnetCardListener();
        IManageCashDrawersModel GetManageCashDrawersModel(Brarovo.Data.CashRegister cashRegister, ObservableCollection<CashDrawerHolder> cashDrawers);
        IManualLinkCashDrawersModel GetManualLinkCashDrawers();
        IManualResetLocksModel GetManualResetLocks(ILocalTerminal localTerminal);
        IMessagesModel GetMessages();
        IMoneyValueInputModel GetMoneyValueInput(decimal maxValue, decimal minValue, decimal defaultValue, bool isRoundingDisabled);
        IMoveDishesToAnotherGuestModel GetMoveDishesToAnotherGuestModel(IBaseOrderEntity order, bool canMoveGuestToNewOrder, IBaseOrderGuest selectedGuest, IReadOnlyCollection<IBaseOrderGuest> excludedGuests);
        INewDocumentCreationModel GetNewDocumentCreation(IEnumerable<IConfigurablePaymentType> configurablePaymentTypes, IProduct product, decimal amount);
        INumberReportSettingsPropertyEditModel GetNumberReportSettingsPropertyEdit(INumberReportSettingsPropertyModel property);
        INumberValueInputModel GetNumberValueInput(NumberValueInputModelMode mode, decimal maxValue);
        INumberValueInputModel GetNumberValueInput(NumberValueInputModelMode mode, decimal maxValue, int minValue, int defaultCount);
        IOpenCafeSessionWizardModel GetOpenCafeSession(ICashRegister cashRegister, ICafeSessionSettings cafeSessionSettings);
        IOpenOrderSelectModel GetOpenOrderSelect(IEnumerable<IOpenedOrderInfoModel> boundOrders);
        IOperationalDayWizardModel GetOperationalDayWizard();
        ICancelCauseChooseModel GetOrderCancelCauseChoose();
        IOrderEditFastFoodViewModel GetOrderEditFastFoodView(IOrderModel order);
        IOrderEditViewModel GetOrderEditView(IOrderModel orderModel);
        IOrderItemProductCommentEditModel GetOrderItemProductCommentEdit(string comment, bool isReadonly);
        IOrderItemProductOpenPriceEditModel GetOrderItemProductOpenPriceEdit(IOrderItemProductModel product, string comment, bool isReadOnlyComment, bool isForPurchase, DateTime? orderPricingTime);
        IRemovalTypeChooseModel GetOrderItemsRemovalTypeChoose(bool anyItemsForPurchase, bool isFastCancel, bool isWriteOffAvailable);
        IWriteoffTypeChooseModel GetOrderItemsWriteoffTypeChoose(IRemovalTypeChooseModel removalTypeChooseModel, IReadOnlyCollection<IOrderItemModel> itemsForDelete, string userName);
        IOrganizationDetailsEditModel GetOrganizationDetailsView(ICustomerModel customerModel, bool canShowCustomersButton);
        IClosedOrderBaseModel GetPastOrder(IBaseOrder pastOrder);
        IPastOrdersModel GetPastOrders(int searchNumber, IEnumerable<IClosedOrderInfoModel> closedOrders, IEnumerable<IPastOrderModel> pastOrders, bool selectionMode);
        IPayInOutModel GetPayInOut(IPayInOutType payInOutType, ICafeSession cafeSession, IUser counteragent, bool needCounteragentApprove, decimal exactSum, string infoText);
        IPayOnWaiterModel GetPayOnWaiter(IBaseOrderBuilder order);
        IPaymentScreenModel GetPaymentScreen(OrdersPaymentInfo ordersPaymentInfo, IMoneyValueInputModel moneyValueInputModel, DeliveryAdditionalPaymentData deliveryAdditionalPaymentData, OrganizationDetailsInfo organizationDetailsInfo, IReadOnlyDictionary<Guid, OrganizationDetailsInfo> detailedOrganizationDetailsInfo);
        IPermissionsModel GetPermissions(IEnumerable<Permission> permissions, PermissionsCheckMode singleUser, string empty, UserType employee, IUser allowedUser, string action, string empty7, string cancelBtnText);
        IPersonalInformationModel GetPersonalInformation(IUser user, bool mustLogoutOnBack);
        IPhoneKeyboardModel GetPhoneKeyboard(string title, string phone, string countryPhoneCode, string cityPhoneCode, int maxLength, bool isCanSaveWithoutChanges);
        IPreliminaryOrderDetailsModel GetPreliminaryOrderDetails(IPreliminaryOrder preliminaryOrder);
        IPreliminaryPaymentModel GetPreliminaryPayment(IBaseOrderBuilder builder, DeliveryAdditionalPaymentData deliveryAdditionalPaymentData, OrganizationDetailsInfo organizationDetailsInfo, bool showGuestPrepays);
        IPrepaymentModel GetPrepayment(IBaseOrderBuilder order, bool showGuestPrepays);
        IPrintDeliveryStickersForRegularOrderModel GetPrintDeliveryStickersForRegularOrder(string dishName);
        IKitchenProductActionModel GetProductAction(IAllKitchenProductsModel allKitchenProductsModel, IKitchenItemsGroupModel serveModel);
        IKitchenProductActionModel GetProductAction(IAllKitchenProductsModel allKitchenProductsModel, IKitchenOrderItemModel productModel);
        IProductFullInfoModel GetProductFullInfoModel(IOrderItemModel orderItemModel);
        IProductFullInfoModel GetProductFullInfoModel(IProduct currentProduct, IProductAssemblyChartModel assemblyChart, IProductSize selectedProductSize);
        IProductPriceProviderModel GetProductPriceProvider();
        IProductSearchModel GetProductSearch(IReadOnlyCollection<IProductModel> products, IProductPriceProvider productPriceProvider, bool arg3, Func<IProductModel, bool> selectProductFunc);
        IProductSizeModel GetProductSizeModel(IProduct product, IProductSize size);
        IProductStockActionsModel GetProductStockActions(IProductStockModel productStockModel);
        IProductStocksModel GetProductStocks();
        IProgressBarModel GetProgressBar();
        IQuantityChangerModel GetQuantityChanger(string title, string text, int minimalQuantity, int maximalQuantity, IReadOnlyCollection<(string Title, int MinimalQuantity, int MaximalQuantity, int Quantity)> items, string okBtnText, string cancelBtnText);
        IReaderDeviceEditModel GetReaderDeviceEditModel(ReaderDevice readerDevice);
        IRecalculateCashDrawerModel GetRecalculateCashDrawer(ICafeSession cafeSession, ICashDrawerHolder cashDrawerHolder, IUser selectedWaiter, IList<IUser> waiters);
        IReportsModel GetReports(List<IReport> reports, IReport selectedReport, ICashRegister cashRegister);
        IReturnProductsModel GetReturnProducts(ICashRegister cashRegister, IClosedOrderBaseModel order, bool isBuyChequeMode);
        IReturnProductsAdditionalOperationsModel GetReturnProductsAdditionalOperations(IReturnProductsModel returnProductsModel);
        ISectionModel GetSection(IRestaurantSection arg1);
        IServerConnectionSettingsModel GetServerConnectionSettings(string serverUrl, string userName, string userPassword, string code, string errorMessage);
        ISettingsWizardModel GetSettingsWizard(List<ISettingsStepState> steps, bool canCancelSettings);
        IShutdownScreenModel GetShutdownScreen();
        IAmountEditModel GetSimpleAmountEdit(string title, string name, IMeasuringUnit measuringUnit, decimal initialAmount, decimal minAmount, decimal maxAmount, bool integralValuesOnly, string hint);
        ISplitProductModel GetSplitProduct(decimal productAmount, int guestCount, bool displayGuests, bool fractionAmountForbidden);
        IStopListEditModel GetStopListEdit();
        IStopListProductAmountEditModel GetStopListProductAmountEdit(IProduct product);
        IStopListSettingsModel GetStopListSettings();
        IStreetModel GetStreetModel(string streetName, ICity defaultCity, bool arg3);
        ISubstitutionCardModel GetSubstitutionCard();
        ITechSupportModel GetTechSupport();
        ITimeSpanEditModel GetTimeEdit(TimeSpan time, TimeSpan timeMin, TimeSpan timeMax, bool resetOption, Func<ITimeSpanEditModel, ValidationResult> validator, string title);
        ISettingsStepModelBase GetTimeIntervalSettingsStep(bool needTimeEditor);
        ITimePayServiceTimeLimitEditModel GetTimePayServiceTimeLimitEdit(IOrderItemTimePayServiceModel timePayService);
        IUpdateProgressModel GetUpdateProgressModel();
        IUpgradeLockModel GetUpgradeLock();
        IVatInvoiceViewModel GetVatInvoiceView(ICustomerEntity customer, string chequeNumber);
        IWaiterDebtsModel GetWaiterDebts();
        IWaiterSelectedSlotGroupOrdersModel GetWaiterSelectedSlotGroupOrders();
        IWaitingForCourierDeliveriesListModel GetWaitingToCourierDeliveriesList();
        IGroupSettingsModel GroupSettings { get; }
        INewMessagesModel NewMessages { get; }
        IReservesSectionSchemaModel ReservesSectionSchema { get; }
        ISectionSchemaModel SectionSchema { get; }
        ISelectedDateReservesModel SelectedDateReserves { get; }
        IStatusBarModel StatusBar { get; }
        IUpdateAllWaitersModel UpdateAllWaiters();
        IUpdateDeliveriesModel UpdateDeliveries();
        IUpdateOrdersModel UpdateOrders();
    }
    public interface IMoveDishesToAnotherGuestModel : IDisposable { }
    public interface INewDocumentCreationModel : IDisposable { }
    public interface INewMessagesModel : IDisposable
    {
        IDisposable SuspendNotifications();
    }
    public interface IOpenedOrderInfoModel
    {
        bool FastFoodOpenedOrdersFilter();
        Guid Id { get; }
    }
    public interface IOrderItemModel
    {
        bool IsTimePayService { get; }
    }
    public interface IOrderItemProductCommentEditModel : IDisposable { }
    public interface IOrderItemProductModel
    {
        ICommentModel Comment { get; }
        ICookingItemModel CookingItem { get; }
        IDishModel Dish { get; }
        OrderItemState State { get; }
    }
    public interface IOrderItemProductOpenPriceEditModel : IDisposable { }
    public interface IOrderItemTimePayServiceModel { }
    public interface IOrderModel : IDisposable
    {
        IBaseOrderBuilder Builder { get; }
        ILockHolder GetLock(ILockedObjectsToken lockedObjectsToken, bool arg2);
        Guid Id { get; }
        bool IgnoreServicePrintOnOrderExit { get; }
        bool IsFastFoodOrder { get; }
        bool IsReserveOrder { get; }
        IBasePriceListDocument SelectedPriceListDocumentBySchedule { get; set; }
        void SetMode(OrderEditMode edit);
        decimal TotalSum { get; }
        void Update(IBaseOrderEntity arg1);
        bool UseBasePriceListDocument { get; set; }
    }
    public interface IOrganizationDetailsEditModel : IDisposable
    {
        ICustomerModel Customer { get; }
    }
    public interface IPastOrderModel
    {
        IBaseOrder PastOrder { get; }
    }
    public interface IPastOrdersModel : IDisposable { }
    public interface IPayOnWaiterModel : IDisposable { }
    public interface IPermissionsModel : IDisposable
    {
        IAuthCardModel AuthCard { get; }
    }
    public interface IPersonalInformationModel : IDisposable { }
    public interface IPreliminaryOrderDetailsModel : IDisposable { }
    public interface IPreliminaryPaymentModel : IDisposable
    {
        IEnumerable<IPaymentItem> Items { get; }
        IPaymentItem SelectedItem { get; set; }
        void Update(bool enableNotifications);
    }
    public interface IPrepaymentModel : IDisposable
    {
        IEnumerable<IPaymentItem> Items { get; }
        IPaymentItem SelectedItem { get; set; }
    }
    public interface IPrintDeliveryStickersForRegularOrderModel : IDisposable { }
    public interface IProductFullInfoModel : IDisposable { }
    public interface IProductPriceProviderModel : IDisposable { }
    public interface IProductStockActionsModel : IDisposable { }
    public interface IProductStocksModel : IDisposable { }
    public interface IProgressBarModel : IDisposable
    {
        string Text { get; set; }
    }
    public interface IReadOnlyObservableCollection<out T> : IReadOnlyList<T>, INotifyCollectionChanged { }
    public interface IReaderDeviceEditModel : IDisposable { }
    public interface IRecalculateCashDrawerModel : IDisposable { }
    public interface IRemovalTypeChooseModel : IDisposable
    {
        bool CanCancel { get; set; }
        string Comment { get; set; }
        bool Result { get; }
    }
    public interface IReportsModel : IDisposable { }
    public interface IReturnProductItem { }
    public interface IReturnProductsAdditionalOperationsModel : IDisposable { }
    public interface IReturnProductsModel : IDisposable
    {
        IMenuModel Menu { get; }
        IReadOnlyObservableCollection<IReturnProductItem> Products { get; }
    }
    public interface ISearchResultItemModel : IDisposable { }
    public interface ISelectedWriteoffTypeModel
    {
        WriteoffType WriteoffType { get; }
    }
    public interface ISettingsWizardModel : IDisposable
    {
        string Title { get; set; }
    }
    public interface IShutdownScreenModel : IDisposable { }
    public interface ISplitProductModel : IDisposable
    {
        ISplitProductResult GetResult();
    }
    public interface IStatusBarModel : IDisposable
    {
        Brush TopBarPanelBrush { get; set; }
    }
    public interface IStopListEditModel : IDisposable
    {
        IDynamicRegionModel DynamicRegion { get; }
    }
    public interface IStopListProductAmountEditModel : IDisposable { }
    public interface IStopListSettingsModel : IDisposable { }
    public interface IStreetModel : IDisposable
    {
        ICity City { get; }
        string Name { get; }
    }
    public interface IStringSearchModel : IDisposable { }
    public interface ISubstitutionCardModel : IDisposable { }
    public interface ITableModel
    {
        IOpenedOrderInfoModel Order { get; }
        IOpenedOrderInfoModel SelectedAlertedOrder { get; set; }
    }
    public interface ITechSupportModel : IDisposable { }
    public interface ITimePayServiceTimeLimitEditModel : IDisposable
    {
        TimeSpan? Length { get; }
        bool Ok { get; }
    }
    public interface IUpdateAllWaitersModel : IDisposable { }
    public interface IUpdateDeliveriesModel : IDisposable { }
    public interface IUpdateOrdersModel : IDisposable { }
    public interface IUpdateProgressModel : IDisposable
    {
        bool IsCancelButtonVisible { get; set; }
    }
    public interface IUpgradeLockModel : IDisposable { }
    public interface IValueInputModel
    {
        DateTime? DateValue { get; }
        decimal? DecimalValue { get; }
    }
    public interface IVatInvoiceViewModel : IDisposable
    {
        string ChequeNumber { get; }
        ICustomerModel Customer { get; }
    }
    public interface IWaiterDebtsModel : IDisposable
    {
        void Update();
    }
    public interface IWaiterModel
    {
        string Name { get; }
    }
    public interface IWaiterSelectedSlotGroupOrdersModel : IDisposable { }
    public interface IWriteoffTypeChooseModel : IDisposable
    {
        bool Result { get; }
        IUser SelectedUser { get; }
        ISelectedWriteoffTypeModel SelectedWriteoffType { get; }
    }
    public class TableModelsList { }
}
