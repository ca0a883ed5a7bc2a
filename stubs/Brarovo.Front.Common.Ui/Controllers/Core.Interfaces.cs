// Stand-in for the product's controllers library (Brarovo.Front.Controllers): only the members the front-end calls.
using Brarovo.CashServer.Services;
using Brarovo.CashServer.Services.Data;
using Brarovo.CashServer.Services.Data.Discounts;
using Brarovo.CashServer.Services.Data.LockInfo;
using Brarovo.CashServer.Services.Data.Orders;
using Brarovo.CashServer.Services.Data.PriceList;
using Brarovo.CashServer.Services.Search;
using Brarovo.Framework.Common.CardProcessor;
using Brarovo.Front.Common.MessageBox;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.BraratroCard51;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Buttons;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.CafeSession;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.ClientCardBinding;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Combos;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.CompoundOrderItems;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.CurrentOrders;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Deliveries;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.DocumentsCirculation;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Egais;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Extensions;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.FrontStatus;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Hardware;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Hardware.CashRegisters;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Kitchen;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.LoyaltyActionsMenu;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.MultiProps;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Payment;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.ProductAssemblyChart;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Products;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Products.Menus;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.QuantityChanger;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Reserves;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Search;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Sections;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Settings;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.SplashScreen;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.TimeManagement;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.ValueInput;
using Brarovo.Front.Controllers.CurrentOrders;
using Brarovo.Front.Controllers.Interfaces;
using Brarovo.Front.Controllers.Interfaces.Delivery;
using Brarovo.Front.Controllers.Interfaces.Kitchen;
using Brarovo.Front.Controllers.Interfaces.Settings;
using Brarovo.Front.Controllers.Interfaces.VoIP;
using System;
using System.Collections.Generic;
using System.Windows.Controls.Primitives;

namespace Brarovo.Front.Controllers.Core.Interfaces
{
    public enum ForceCloseCafeSessionMode
    {
        CloseEmployeeAttendances,
        CloseSession,
        CloseStepReports,
        None,
    }
    public interface IControllerFactory : IDisposable
    {
        IKeyboardController GetChooser<T>(IPopup popup, IChooserModel<T> model);
        IDisposable GetBarcodeProductSearch(IReadOnlyCollection<IProductModel> products, BarcodeProductSearchScope scope);
        IUpdatableSearchController GetAsyncExternalAddressSearch<T, TModel>(IStringSearchModel<T, TModel> model, IPopup popup);
        IUpdatableSearchController GetAsyncStringSearch<T, TModel>(IStringSearchModel<T, TModel> model, IPopup popup, SearchCustomersType searchCustomersType = default(SearchCustomersType));
        IUpdatableSearchController GetSyncStringSearch<T, TModel>(IStringSearchModel<T, TModel> model, IPopup popup);
        IDisposable GetSearchDefaultButton<T, TModel>(IPopup popup, IStringSearchModel<T, TModel> model);
        IDisposable GetModelStateKeeper<TModel>(IModelStateKeeper<TModel> modelStateKeeper);
        IDisposable GetMessageBoxAutoClosing<T>(IPopup popup, IMessageBoxModel<T> model);
        IKeyboardController GetMultipleChooser<T>(IPopup popup, IMultipleChooserModel<T> model);
        IKeyboardController GetChooserScreenWithSearch<T>(IPopup popup, IStringSearchModel<T, StringSearchModel<T>> model);
        IDisposable GetMessageBoxAutoClosing(IKitchenItemNotificationModel defaultReturnedValue, IPopup popup, TimeSpan? autoCloseAfterSec);
        IUserPersonalPageController GetUserPersonalPage(IPersonalInformationModel model, Action updateView);
        ICookedProductsController CookedProducts { get; }
        ICookingTimeModeNotificationsController CookingTimeModeNotifications { get; }
        IKeyboardController GetAdditionalOperations(IAdditionalOperationsModel model);
        IDisposable GetAddressesSearchCustomButton(IPopup popup, IStringSearchModel<IAddressModel, StringSearchModel<IAddressModel>> model);
        IDisposable GetAddressesSearchCustomButtonNewRuDaData(IPopup popup, IStringSearchModel<IAddress, StringSearchModel<IAddress>> model);
        IDisposable GetAddressesSearchCustomButtonRuDaData(IPopup popup, IStringSearchModel<IAddressModel, StringSearchModel<IAddressModel>> model);
        IKeyboardController GetAdvancedProductSearch(IPopup popup, IStringSearchModel<IProductModel, StringSearchModel<IProductModel>> model);
        IDisposable GetAlerts(ITableModel model, IPopup popup, ILockedObjectsToken lockedObjectsToken);
        IDisposable GetAllWaiterOrders(IAllWaiterOrdersModel model, IPopup popup);
        IDisposable GetAmountEdit(IAmountEditModel model, IPopup popup);
        IKeyboardController GetAssemblyChartDetailsController(IPopup popup, IContainingProductAssemblyChartsModel productModel);
        IDisposable GetAttendanceEdit(IAttendanceEditModel attendanceEditModel, IPopup popup);
        IDisposable GetAttendancesEdit(IEmployeeModel model);
        IAttendancesViewController GetAttendancesView(IEmployeesAttendancesModel model);
        IDisposable GetBarcodeEdit(IBarcodeModel model, IInputObservable inputEvents);
        IDisposable GetBarcodeMessageBox(IBarcodeMessageBoxModel barcodeModel, IInputObservable inputEvents, IPopup popup);
        IDisposable GetBarcodeProductSearch(IProductTreeFilter filter);
        IDisposable GetBarcodeProductSearch(IProductTreeFilter filter, BarcodeProductSearchScope scope);
        IDisposable GetBraratroCard51Auth(IBraratroCard51AuthModel model, IPopup popup, IInputObservable inputEvents);
        IDisposable GetBraratroCard51AuthByPhoto(IBraratroCard51AuthByPhotoModel model, IPopup popup);
        IDisposable GetBraratroCard51Payment(IBraratroCard51PaymentModel model, IPopup popup);
        IDisposable GetBraratroCard5BindCertificate(IDigitStringValueInputModel editor, IPopup popup, IInputObservable inputEvents);
        IDisposable GetBraratroCard5CertificateActivation(IBraratroCard5CertificateActivationModel editor, IPopup popup, IInputObservable inputEvents);
        IDisposable GetBraratroCard5CertificateAuth(IBraratroCardCertificateAuthModel model, IPopup popup, IInputObservable inputEvents);
        IDisposable GetBraratroCard5Verification(IBraratroCard5VerificationModel verificationModel, IPopup popup);
        IKeyboardController GetButtons(IPopup popup, IButtonsModel model, Action<ButtonBase> clickAction);
        IDisposable GetCardDiscountTypeSearchCustomButton(IPopup loopItemControl, IStringSearchModel<ICardDiscountType, StringSearchModel<ICardDiscountType>> model);
        IDisposable GetCashDrawerCheck(ICashRegister cashRegister, IPopup popup);
        IDisposable GetCashRegisterEdit(IHardwareCashRegisterEditModel cashRegisterEditModel, IPopup popup);
        IDisposable GetCitiesSearchCustomButton(IPopup popup, IStringSearchModel<ICity, StringSearchModel<ICity>> model);
        IDisposable GetClientCardInput(IClientCardInputModel clientCardInputModel, IPopup popup);
        ICafeSessionController GetCloseCafeSession(ICloseCafeSessionModel closeCafeSessionModel, ForceCloseCafeSessionMode forceCloseCafeSessionMode, bool arg3);
        IDisposable GetClosedOrderDetails(IClosedOrderDetailsViewModel model, ILockedObjectsToken lockedObjectsToken);
        IDisposable GetClosedOrderDetails(IClosedOrderDetailsViewModel closedOrderDetailsViewModel, ILockedObjectsToken lockedObjectsToken, IDisposable controllerClosedOrderRemovingObserver);
        IDisposable GetClosedOrdersNavigation(IReadOnlyObservableCollection<IClosedOrderBaseModel> filteredOrdersNavigation);
        IComboEditController GetComboEdit(BaseComboInputParams args, IProductTreeFilter productFilter, IPopup popup);
        IDisposable GetComboSimpleProductEdit(IComboSimpleProductEditModel model);
        IDisposable GetCommodityMarkEdit(ICommodityMarkEditModel model, IPopup popup, IInputObservable inputEvents);
        IKeyboardController GetCommodityMarkKeyboard(IPopup popup, ICommodityMarkEditModel model);
        IDisposable GetCommonCardBoundOrderSearch(IInputObservable inputEvents);
        IDisposable GetCommonCourierSearchCustomButton(IPopup popup, IStringSearchModel<ICourier, CourierSearchModel> model);
        ICompoundOrderItemEditController GetCompoundOrderItemEdit(Either<ICompoundOrderItem, CompoundItemCreateParams> args, IProductTreeFilter productFilter, IBaseOrder order, IPopup popup, ComboGroupResrictions arg5);
        IDisposable GetCookedProductsPopup(ICookedProductsModel cookedProducts, IPopup popup);
        IDisposable GetCookingTimeModeNotification(IPopup popup, ICookingTimeModeNotificationModel model);
        IDisposable GetCorrectionChequeController(ICorrectionChequeModel model);
        IDisposable GetCorrectionChequeFfd10Controller(ICorrectionChequeFfd10Model model);
        IDisposable GetCouponEdit(ICouponEditModel model, IInputObservable inputEvents, IPopup popup, ILockedObjectsToken lockedObjectsToken);
        IDisposable GetCurrentCafeSessionOrderDetails();
        IDisposable GetCurrentCafeSessionOrders();
        CurrentClosedOrdersController GetCurrentClosedOrders(ICurrentClosedOrdersModel model);
        IDisposable GetCurrentDocuments(ICurrentDocumentsModel model);
        IDisposable GetCurrentOpenOrders(ICurrentOpenOrdersModel model);
        IDisposable GetCurrentPreliminaryOrders(ICurrentPreliminaryOrdersModel model);
        IDisposable GetCurrentTerminalOrderStornoObserve(Guid id);
        IDisposable GetCustomReportSettingsWizard(IPopup popup);
        IDisposable GetCustomerAdditionalInfoEdit(ICustomerAdditionalInfoModel model);
        IDisposable GetCustomerDiscountCardSearchCustomButton(IPopup loopItemControl, IStringSearchModel<CustomerDiscountCard, StringSearchModel<CustomerDiscountCard>> model);
        IDisposable GetCustomerEdit(ICustomerEditModel model, IPopup loopItemControl, IInputObservable inputEvents);
        IDisposable GetCustomerHostEdit(IReserveModel model);
        IDisposable GetCustomerHostEdit(ICustomerEditModel model);
        IDisposable GetCustomerHostEdit(IVatInvoiceViewModel model);
        IDisposable GetCustomerReadOnlyInfo(ICustomerReadOnlyInfoModel model, IPopup popup);
        IDisposable GetCustomerReferrerEdit(ICustomerReferrerEditModel model, IPopup popup, CustomerReferrerInfo existingCustomerReferrer);
        IDisposable GetCustomerSearchCustomButton(IPopup popup, IStringSearchModel<ICustomerEntity, StringSearchModel<ICustomerEntity>> model);
        IDisposable GetCustomerSearchWithEditCustomButton(IPopup loopItemControl, IStringSearchModel<ICustomerEntity, StringSearchModel<ICustomerEntity>> model, IUpdatableSearchController updatableController);
        ICustomersOperationsController GetCustomersOperations();
        IDisposable GetDateNumpad(IDateNumpadModel model, IPopup popup);
        IDisposable GetDateTimeEdit(IDateTimeEditModel model, IPopup popup);
        IDeliveriesScreenController GetDeliveriesList(IDeliveriesModel model);
        IDisposable GetDeliveryDateTimeEdit(IDeliveryIntervalsDateTimeEditModel model, IPopup popup);
        IDeliveryEditController GetDeliveryEdit(IDeliveryModel model, ILockedObjectsToken lockedObjectsToken);
        IDeliveryOperationsController GetDeliveryOperations();
        IKeyboardController GetDeliveryOrderEdit(IMenuModel menu, IDeliveryModel model, IProductSearchModel productSearch, ILockedObjectsToken lockedObjectsToken, IInputObservable inputEvents);
        IDisposable GetDeliveryOrderTypeChooser(IDeliveryOrderTypeChooserModel model);
        IDisposable GetDiscountsPopup(IDiscountsEditModel model, IInputObservable inputEvents, IPopup popup, ILockedObjectsToken lockedObjectsToken);
        IDisposable GetDocumentEdit(IDocumentEditModel editModel, IInputObservable inputEvents, ILockedObjectsToken lockedObjectsToken);
        IDisposable GetDonationPopup(IDonationModel model, ICashRegister cashRegister, IPopup popup, ILockedObjectsToken lockedObjectsToken);
        IDisposable GetDynamicRegion(IDynamicRegionModel dynamicRegion);
        IDisposable GetEInvoice(IEInvoiceEditModel model, IPopup popup);
        IDisposable GetEditClosedOrderPayments(IEditClosedOrderPaymentsModel model, IPopup popup);
        IDisposable GetEgaisIncomingInvoiceEdit(IEgaisIncomingInvoiceEditModel invoiceEditModel);
        IDisposable GetEgaisIncomingInvoiceItemEdit(IEgaisIncomingInvoiceItemEditModel itemEditModel, IInputObservable inputEvents);
        IEgaisIncomingInvoicesScreenController GetEgaisIncomingInvoices(IEgaisIncomingInvoicesModel model);
        IDisposable GetEgaisMarkUnsealController(IEgaisMarkUnsealModel model, IInputObservable inputEvents, IPopup popup);
        IDisposable GetEgaisProductSearchCustomButton(IPopup popup, IStringSearchModel<IEgaisProductInfo, StringSearchModel<IEgaisProductInfo>> model);
        IDisposable GetEmergencyCloseCafeSession(IEmergencyOperationsModel operationsModel);
        IDisposable GetEntryCardGuestAuthorization(IInputObservable inputEvents);
        IDisposable GetExternalCompanySearch(IExternalCompanySearchModel viewModel, IPopup popup);
        IDisposable GetExternalScalesEdit(IHardwareExternalScalesEditModel externalScalesEditModel, IPopup popup);
        ExternalUiOperationsController GetExternalUiOperations();
        IDisposable GetFastFoodOrdersNavigation();
        IDisposable GetFastMenu(IFastMenuModel fastMenu);
        IDisposable GetFrontStatus(IFrontStatus frontStatus, IPopup popup);
        IDisposable GetGenericNumpad(IGenericNumpadModel model, IPopup popup);
        IDisposable GetGroupModifierEditor(IOrderItemGroupModifierProxy model, IBarcodeProductSearchController barcodeProductSearchController, IPopup popup);
        IDisposable GetGuestAuthorization(IInputObservable inputEvents);
        IDisposable GetGuestNumpad(IGenericNumpadModel model, IPopup popup);
        IDisposable GetHardwareSetupController(IHardwareListModel hardwareListModel);
        IDisposable GetInputDiscountCardNumber(IPopup popup, EventHandler<MultiCardRolledEventArgs> cardRolledHandler, IInputObservable inputEvents);
        IDisposable GetInventoryItemAmountEdit(IInventoryAmountEditModel itemEditModel, IPopup popup);
        IDisposable GetKitchenBeepNotification(IAllKitchenProductsModel allKitchenProducts);
        IKeyboardController GetKitchenFutureOrdersItems(IPopup popup);
        IKeyboardController GetKitchenOrdersNavigation(IKitchenProductsByColumnsModel model, IKitchenScreenController kitchenScreenController);
        IKeyboardController GetKitchenProductActions(IPopup popup, IKitchenProductActionModel productActionModel, IKitchenScreenController kitchenScreenController);
        IKitchenScreenController GetKitchenProductsByColumns(IKitchenProductsByColumnsModel model);
        IKitchenScreenController GetKitchenProductsByProducts(IKitchenProductsByProductsModel model);
        IKitchenScreenController GetKitchenProductsByStatus(IKitchenProductsByStatusModel model);
        IKeyboardController GetKitchenProductsByStatusNavigation(IKitchenProductsByStatusModel model, IKitchenScreenController kitchenScreenController);
        IKeyboardController GetKitchenProductsFilterEdit(IPopup popup, IKitchenProductsFilterEditModel kitchenProductsModel, IAllKitchenProductsModel allKitchenProducts);
        IKeyboardController GetKitchenProductsNavigation(IKitchenProductsByProductsModel model, IKitchenScreenController kitchenScreenController);
        IKeyboardController GetKitchenServesNavigation(IKitchenProductsByColumnsModel model, IKitchenScreenController kitchenScreenController);
        IDisposable GetKzRefundChequeInfoEdit(IKzRefundChequeInfoModel model, IPopup popup, IInputObservable inputEvents, ILockedObjectsToken lockedObjectsToken);
        IDisposable GetLoadingScreen(ILoadingScreenModel loadingScreenModel);
        IKeyboardController GetLogin(ILoginModel model, IInputObservable inputEvents);
        IDisposable GetMagnetCardListener(IMagnetCardListenerModel magnetCardModel, IPopup popup, IInputObservable inputEvents);
        IDisposable GetMainCashUnavailable(IPopup popup);
        IDisposable GetManageCashDrawers(IManageCashDrawersModel model, IPopup popup);
        IDisposable GetManualLinkCashDrawers(IManualLinkCashDrawersModel manualLinkCashDrawersModel);
        IDisposable GetManualResetLocks(IManualResetLocksModel manualResetLocksModel, ILockServiceDebugInfoProvider arg2);
        IDisposable GetMarketingSourceSearchCustomButton(IPopup popup, IStringSearchModel<IMarketingSource, StringSearchModel<IMarketingSource>> model);
        IKeyboardController GetMessageBoxKeyboard(IPopup popup);
        IDisposable GetMoveDishesToAnotherGuest(IMoveDishesToAnotherGuestModel model, IPopup popup, ILockedObjectsToken lockedObjectsToken);
        IDisposable GetMultiCashRegistersPaymentModeSelection(IPopup popup);
        IKeyboardController GetMultiPropertyEdit(IPopup popup, IStringListEditModel model, Func<string, bool> validator, Func<string, string> normalizator);
        IDisposable GetNewDocumentCreation(INewDocumentCreationModel newDocumentCreationModel, IPopup popup);
        IDisposable GetNullCashRegisterEdit(IHardwareNullCashRegisterEditModel nullCashRegisterEditModel, IPopup popup);
        IDisposable GetNullPrinterEdit(IHardwareNullPrinterEditModel nullPrinterEditModel, IPopup popup);
        IDisposable GetNullScalesEdit(IHardwareNullScalesEditModel nullScalesEditModel, IPopup popup);
        IOpenCafeSessionController GetOpenCafeSession(IOpenCafeSessionWizardModel model, bool arg2);
        IDisposable GetOpenOrderSelect(IOpenOrderSelectModel openOrderSelectModel, IPopup popup);
        IDisposable GetOperationalDayWizardAttendancesEdit(IPopup popup, IOperationalDayWizardModel wizardModel, IEmployeeModel employee);
        IDisposable GetOrderCancelCauseChoose(ICancelCauseChooseModel cancelCauseChooseModel, IPopup popup);
        IOrderEditController GetOrderEdit(IMenuModel menu, IOrderModel order, IProductSearchModel productSearch, ILockedObjectsToken lockedObjectsToken, IInputObservable inputEvents);
        IDisposable GetOrderItemProductCommentEdit(IOrderItemProductCommentEditModel model, IPopup popup);
        IDisposable GetOrderItemProductOpenPriceEdit(IOrderItemProductOpenPriceEditModel model, IPopup popup);
        IDisposable GetOrderItemsRemovalTypeChoose(IRemovalTypeChooseModel removalTypeChooseModel, IPopup popup);
        IDisposable GetOrderItemsWriteoffTypeChoose(IWriteoffTypeChooseModel writeoffTypeChooseModel, string title, Func<IUser, bool> condition, IPopup popup);
        IDisposable GetOrderMoveOperationsPopup(IPopup popup, IOrderModel order, ILockedObjectsToken lockedObjectsToken);
        IOrderOperationsController GetOrderOperations();
        IDisposable GetOrderTableSelection(IPopup popup, IOrderModel order);
        IDisposable GetOrderToClientCardBinding(IOrderModel order, ILockedObjectsToken lockedObjectsToken);
        IDisposable GetOrdersBySection();
        IDisposable GetOrganizationDetails(IOrganizationDetailsEditModel model, IPopup popup);
        IDisposable GetOrganizationSearchWithEditCustomButton(IPopup loopItemControl, IStringSearchModel<ICustomerEntity, StringSearchModel<ICustomerEntity>> model, IUpdatableSearchController updatableController);
        IDisposable GetPastOrdersScreen(IPastOrdersModel model, IPopup popup);
        IDisposable GetPayInOut(IPayInOutModel model, IPopup popup, bool isWaiterDebt, decimal? limitSum);
        IDisposable GetPayOnWaiter(IPayOnWaiterModel model, IPopup popup, ILockedObjectsToken empty);
        IPaymentScreenController GetPayment(IPaymentScreenModel model, IPaymentType initialPaymentType, decimal initialSum, IReadOnlyCollection<ILockable> lockingEntities, IInputObservable inputEvents, ILockedObjectsToken lockedObjectsToken);
        IKeyboardController GetPermissions(IPermissionsModel permissionModel, IPopup popup, IInputObservable inputEvents);
        IKeyboardController GetPopupOkCancelKeyboard(IPopup popup);
        IDisposable GetPreliminaryOrderPopup(IPreliminaryOrderDetailsModel model, IPopup popup);
        IDisposable GetPreliminaryOrderPopup(IPreliminaryOrderDetailsModel model, IOrderModel targetOrder, ILockedObjectsToken token, IPopup popup);
        IDisposable GetPreliminaryPaymentPopup(IPreliminaryPaymentModel model, IPopup popup, ILockedObjectsToken lockedObjectsToken, ICashRegister cashRegister);
        IDisposable GetPrepayPopup(IPrepaymentModel prepayModel, ICashRegister cashRegister, IPopup popup, ILockedObjectsToken lockedObjectsToken);
        IDisposable GetPriceCategorysSearchCustomButton(IPopup loopItemControl, IStringSearchModel<IClientPriceCategory, StringSearchModel<IClientPriceCategory>> model);
        IDisposable GetPriceListDocumentChooser(IChooserModel<IBasePriceListDocument> model, IPopup popup);
        IDisposable GetPrintDeliveryStickersForRegularOrder(IPopup popup, IOrderModel order, ICookingOrderItem orderItem, int stickerNumber, int count);
        IDisposable GetPrinterEdit(IHardwarePrinterEditModel printerEditModel, IPopup popup);
        IDisposable GetProcessedDocument(IDocumentModel documentModel);
        IDisposable GetProductAssemblyChart(IProductPriceProviderModel productPriceProvider);
        IProductAssemblyChartOperationsController GetProductAssemblyChartOperations();
        IKeyboardController GetProductSearch(IProductSearchModel productSearch, IInputObservable inputEvents);
        IKeyboardController GetProductSearch(IProductSearchModel model, IInputObservable inputEvents, IPopup popup);
        IKeyboardController GetProductStockActions(IPopup popup, IProductStockActionsModel model);
        IKeyboardController GetProductStocks(IProductStocksModel productStocksModel);
        IKeyboardController GetQuantityChanger(IPopup popup, IQuantityChangerModel model);
        IDisposable GetReaderDeviceConfiguration(ICardReaderConfigurationModel state, IPopup popup);
        IDisposable GetReaderDeviceEdit(IReaderDeviceEditModel model, IPopup popup);
        IDisposable GetRegionsSearchCustomButton(IPopup popup, IStringSearchModel<IRegion, StringSearchModel<IRegion>> model);
        IDisposable GetReports(IReportsModel model);
        IReserveEditController GetReserveEdit(IReserveModel model, ILockedObjectsToken lockedObjectsToken);
        IReservesScreenController GetReservesScreen(ISelectedDateReservesModel model);
        IDisposable GetReservesSectionSchema(IPopup popup, IReservesSectionSchemaModel reservesSectionSchemaModel, IEnumerable<ITableModel> preselectedTables);
        IDisposable GetReturnProducts(IReturnProductsModel model, IInputObservable arg2, ILockedObjectsToken lockedObjectsToken);
        IDisposable GetReturnProductsAdditionalOperations(IPopup popup, IReturnProductsAdditionalOperationsModel additionalOperationsModel);
        IDisposable GetScalesEdit(IHardwareScalesEditModel scalesEditModel, IPopup popup);
        IDisposable GetServerConnectionSettingsEdit(IServerConnectionSettingsModel settingsModel, IPopup popup);
        IDisposable GetSettingsWizard(ISettingsWizardModel model);
        IDisposable GetShutdownScreen(IShutdownScreenModel model);
        IDisposable GetSplitProduct();
        IStepController GetStep(ISettingsStepModelBase model);
        IDisposable GetStopListEditController(IInputObservable inputEvents);
        IDisposable GetStopListProductAmountEdit(IPopup popup);
        IDisposable GetStopListSettingsController(IStopListSettingsModel model, IPopup popup);
        IDisposable GetStreetEditController(IStreetModel model);
        IDisposable GetStreetSearchCustomButton(IPopup popup, IStringSearchModel<IStreet, StringSearchModel<IStreet>> model);
        ISubstitutionCardController GetSubstitutionCard(ISubstitutionCardModel model, IInputObservable inputEvents);
        IDisposable GetTableSelection(IPopup popup, ISectionSchemaModel model, IEnumerable<ITableModel> preselectedTables);
        IDisposable GetTables();
        IKeyboardController GetTablesNavigation();
        IKeyboardController GetTechSupport(ITechSupportModel techSupportModel, IPopup popup);
        IStepController GetTimeIntervalStep(ISettingsStepModelBase model);
        IDisposable GetTimePayServiceTimeLimitEdit(ITimePayServiceTimeLimitEditModel model, IPopup popup);
        IDisposable GetTimeSpanEdit(ITimeSpanEditModel model, IPopup popup);
        IDisposable GetUnbindCashDrawer(ICafeSession cafeSession, ICashDrawerHolder cashDrawerHolder, IPopup popup);
        IDisposable GetUserSearchCustomButton(IPopup popup, IStringSearchModel<UserSelectionResult, StringSearchModel<UserSelectionResult>> model, IInputObservable inputEvents, Func<UserSelectionResult, ValidationResult> validationCallback);
        IDisposable GetVatInvoice(IVatInvoiceViewModel model, IPopup popup);
        IDisposable GetVirtualCashRegisterEdit(IHardwareVirtualCashRegisterEditModel virtualCashRegisterEditModel, IPopup popup);
        IDisposable GetWaiterOrdersPopup(IWaiterSelectedSlotGroupOrdersModel model, IPopup popup);
        IDisposable GetWaiterSearchByCard(ICollection<IWaiterModel> waiters, IPopup popup, IInputObservable inputEvents);
        IDisposable GetWaitersDebts(IWaiterDebtsModel model, IInputObservable inputEvents);
        IDisposable GetWaitingToCourierDeliveriesList(ILoginModel model);
    }
    public interface ICookedProductsController
    {
        bool CanShowPopup { get; }
        void NotifyPopupClosed();
        void NotifyPopupOpened();
    }
    public interface ICookingTimeModeNotificationsController
    {
        IDisposable SwitchOn(IAllKitchenProductsModel allKitchenProducts);
    }
    public interface IOrderItemGroupModifierProxy { }
    public interface IPaymentItem
    {
        Guid Id { get; }
    }
    public interface ISplitProductResult { }
}
