/*
 * Opens popups and full-screen states for several areas: customer and invoice details, order-item
 * edits, commodity marking, EGAIS invoices, date and time pickers, and hardware. Nearly every
 * method builds a state object from its arguments and passes it to ShowPopup, ShowPopupWithResult
 * or Navigate. Result-returning methods hand back whatever ShowPopupWithResult yields for the
 * state's result type. ResetViewCache and ResetChildrenIfRequired share the childrenToReset field:
 * the first snapshots the views in MainPanel, and the second later removes and disposes them. The
 * date overloads funnel into private helpers that pick a calendar, numpad or date-time view.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using log4net;
using Brarovo.CashServer.Services;
using Brarovo.CashServer.Services.Data;
using Brarovo.CashServer.Services.Data.Hardware;
using Brarovo.CashServer.Services.Data.BraratroCard51;
using Brarovo.CashServer.Services.Data.BraratroCard51.Contracts;
using Brarovo.CashServer.Services.Data.LockInfo;
using Brarovo.CashServer.Services.Data.Orders;
using Brarovo.CashServer.Services.Search;
using Brarovo.Data;
using Brarovo.Front.Common.Ui;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Deliveries;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Egais;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Hardware;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Hardware.CashRegisters;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Hardware.CashRegisters.Ffd10;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.LoyaltyActionsMenu;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.MoveDishesToAnotherGuest;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Products.Menus;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.TimeManagement;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Tables;
using Brarovo.Front.Common.Ui.Resources;
using Brarovo.Front.Controllers;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Controllers.Interfaces;
using Brarovo.Front.Localization.Resources;
using Brarovo.Front.Main.MVC.States;
using Brarovo.Front.Main.MVC.States.Egais;
using Brarovo.Front.Views;
using Brarovo.Framework.Common;

namespace Brarovo.Front.Main.MVC
{
    public sealed partial class ViewManager : DependencyObject, IViewManager
    {
        /// <summary>
        /// Searches for or creates a customer first, and only then fetches the document number and
        /// time for the order. A null customer therefore ends the call before any number is
        /// requested or any popup is shown.
        /// </summary>
        public VatInvoiceParameters ShowVatCustomerSearchEditPopup(
            IBaseOrder baseOrder,
            string chequeNumber,
            ICafeSession cafeSession,
            bool isOriginal)
        {
            // Both arguments are checked before the customer search, so a bad call fails before
            // any UI appears.
            if (baseOrder == null)
                throw new ArgumentNullException(nameof(baseOrder));
            if (cafeSession == null)
                throw new ArgumentNullException(nameof(cafeSession));

            var customer = Controllers.GetCustomersOperations().SearchOrGetNewCustomer();

            // A null customer returns null instead of parameters, so callers must treat null as no
            // invoice data.
            if (customer == null)
                return null;

            // The number and time are requested for the order's Number within the given session,
            // with null as the third argument. Item1 is the number and Item2 the time; both are
            // passed unchanged into the edit state together with isOriginal.
            var invoiceNumberAndTime =
                Services.VatInvoice.GetDocumentNumberAndTime(
                    baseOrder.Number,
                    cafeSession,
                    null);
            var invoiceNumber = invoiceNumberAndTime.Item1;
            var invoiceTime = invoiceNumberAndTime.Item2;

            return ShowPopupWithResult<VatInvoiceParameters>(new VatCustomerEditState(
                baseOrder,
                customer,
                chequeNumber,
                invoiceNumber,
                invoiceTime,
                isOriginal));
        }

        /// <summary>
        /// With no customer supplied, an organization search runs instead. That search does not
        /// create a customer, preselects the category type and hides representatives.
        /// </summary>
        public OrganizationDetailsInfo ShowOrganizationDetailsEditPopup(ICustomerEntity customer, bool canShowCustomersButton)
        {
            if (customer == null)
                customer = Controllers.GetCustomersOperations().SearchOrGetNewOrganization(
                    searchControlPlaceholder: null,
                    needToCreateCustomer: false,
                    canCustomerCategoryTypeSeletedByDefault: true,
                    showRepresentatives: false);
            // Covers the case where the search itself returns null: no edit popup is shown and the
            // result is null.
            if (customer == null)
                return null;

            return ShowPopupWithResult<OrganizationDetailsInfo>(new OrganizationDetailsEditState(customer, canShowCustomersButton));
        }

        public ExternalCompanyInfo ShowExternalCompanySearchPopup(EInvoiceCountryType eInvoiceCountryType)
        {
            return ShowPopupWithResult<ExternalCompanyInfo>(new ExternalCompanySearchState(eInvoiceCountryType));
        }

        /// <summary>
        /// All arguments are forwarded positionally in the same order to EInvoiceEditState. Since
        /// most of them are bools, swapping two arguments here or at a call site would compile and
        /// silently change which controls are shown.
        /// </summary>
        public EInvoicePopupResult ShowEInvoiceEditPopup(ICustomerEntity customer, bool canShowCustomersButton,
            bool canShowCancelEinvoiceButton, bool defaultPrintReceiptCheque, bool isExistingCompany, bool isPrintReceiptChequeVisible, bool isSplitVat, bool isPaVisible, PaCompanyDetails paCompanyDetails, bool isSplitVatVisible)
        {
            return ShowPopupWithResult<EInvoicePopupResult>(
                new EInvoiceEditState(
                    customer,
                    canShowCustomersButton, canShowCancelEinvoiceButton,
                    defaultPrintReceiptCheque, isExistingCompany, isPrintReceiptChequeVisible, isSplitVat, isPaVisible, paCompanyDetails, isSplitVatVisible));
        }

        public void ShowCashDrawerPopup(ICashRegister cashRegister)
        {
            // The register is checked here so a null fails at the call rather than inside the
            // state.
            if (cashRegister == null)
                throw new ArgumentNullException(nameof(cashRegister));

            ShowPopup(new CashDrawerCheckState(cashRegister));
        }

        public string ShowOrderItemProductCommentPopup(string comment, bool isReadonly)
        {
            // The model is disposed by the using block once the popup returns, so only the
            // returned string outlives this call.
            using (var model = ModelFactory.GetOrderItemProductCommentEdit(comment, isReadonly))
            {
                return ShowPopupWithResult<string>(new OrderItemProductCommentEditState(model));
            }
        }

        /// <summary>
        /// Возвращает введенную цену и комментарий, если вернулся комментарий, то он уже задан в item.Comment
        /// </summary>
        public Pair<decimal, string>? ShowOrderItemProductOpenPricePopup(IOrderItemProductModel product, DateTime? orderPricingTime)
        {
            if (product == null)
                throw new ArgumentNullException(nameof(product));

            // The flag is true for every product State other than New and is passed to the state
            // unchanged.
            var onlyPriceCannotBeChanged = product.State != OrderItemState.New;
            // A product without a comment object gives the state an empty string rather than null.
            var comment = product.Comment != null ? product.Comment.Comment : string.Empty;

            // Besides the product and comment, the state receives the dish's IsForPurchase flag
            // and the pricing time, which may be null.
            return ShowPopupWithResult<Pair<decimal, string>?>(new OrderItemProductOpenPriceEditState(
                product,
                comment,
                onlyPriceCannotBeChanged,
                product.Dish.IsForPurchase,
                orderPricingTime));
        }

        public void ShowCouponEditPopup(IOrderModel order, ILoyaltyModel loyalty, ILockedObjectsToken token)
        {
            // Order and loyalty are required. The lock token is passed through without a check, so
            // it may be null.
            if (order == null)
                throw new ArgumentNullException(nameof(order));

            if (loyalty == null)
                throw new ArgumentNullException(nameof(loyalty));

            ShowPopup(new CouponEditState(order, loyalty, token));
        }

        /// <summary>
        /// Показывает Popup с формой ввода данных о пригласителе клиента для карты braratroCard5.1.
        /// Если указанный в поле номер карты соответствует номеру карты, уже указанному ранее в качестве карты пригласителя для клиента, 
        /// то этот номер карты выводится на экран предупреждений. 
        /// </summary>
        /// <param name="customerAuthData">Информация для аутентификации клиента.</param>
        /// <param name="loyalty">Модель info блока программы лояльности пользователя.</param>
        /// <returns>true - если привязка карты к клиенту-пригласителю удалась, иначе - false.</returns>
        public bool ShowCustomerReferrerEditPopup(AuthorizationData customerAuthData, ILoyaltyModel loyalty)
        {
            // The referrer lookup is run under a progress bar with a localized in-progress
            // message. Its result, together with the auth data and loyalty model, initialises the
            // edit state whose bool outcome is returned.
            var result = Services.BraratroCard51.GetCustomerReferrerInfo(customerAuthData);
            var customerReferrerInfo = ExecuteWithProgressBar(
                result,
                BrarovoCard5LocalResources.GetCustomerReferrerInfoInProgress);
            return ShowPopupWithResult<bool>(new CustomerReferrerEditState(customerAuthData, loyalty, customerReferrerInfo));
        }

        public void ResetViewCache()
        {
            // Either Current or MainWindow may be null; in that case the resource dictionaries are
            // skipped, but the view factory cache is still cleared.
            var mainWindow = Application.Current?.MainWindow;
            // Only merged dictionaries of type AdvancedResourceDictionary are reset; other
            // dictionaries keep their contents.
            mainWindow?.Resources.MergedDictionaries.OfType<AdvancedResourceDictionary>().ForEach(x => x.ResetCache());

            ViewFactory.ResetCache();

            // The views are only recorded here, not removed; ResetChildrenIfRequired does that
            // later. ToList takes a copy, so later changes to MainPanel.Children do not change
            // this list.
            childrenToReset = MainPanel.Children.OfType<View>().ToList();
        }

        /// <summary>
        /// A null field means no reset is pending and the method returns at once. An empty snapshot
        /// just clears the field without logging. Otherwise each recorded view still in MainPanel
        /// is removed and disposed, and the field is cleared so a second call does nothing.
        /// </summary>
        private void ResetChildrenIfRequired()
        {
            if (childrenToReset == null)
                return;

            if (childrenToReset.Count == 0)
            {
                childrenToReset = null;
                return;
            }

            // The loop enumerates the snapshot list, not MainPanel.Children, so removing views
            // from the panel inside the loop does not modify the collection being iterated. Views
            // that already left the panel after the snapshot are skipped and not disposed here.
            foreach (var child in childrenToReset.Where(child => MainPanel.Children.Contains(child)))
            {
                // The view is removed before it is disposed, so the panel never holds a disposed
                // child.
                MainPanel.Children.Remove(child);
                child.Dispose();
            }
            Log.Info("View cache was reset by resize.");
            childrenToReset = null;
        }

        public ChequeAdditionalInfo ShowChequeAdditionalInfoPopup(
            ChequeReceiveType chequeOptions,
            string chequeDefaultEmail = null,
            ChequeAdditionalInfo chequeInfo = null,
            bool isVirtualCashRegister = false,
            bool needPrintReceipt = false)
        {
            // Every optional argument defaults to null or false and is forwarded unchanged.
            return ShowPopupWithResult<ChequeAdditionalInfo>(
                new ChequeAdditionalInfoState(chequeOptions, chequeDefaultEmail, chequeInfo, isVirtualCashRegister, needPrintReceipt));
        }

        public IMoveDishesToAnotherGuestResultsModel ShowMoveDishesToAnotherGuestPopup(
            IBaseOrderEntity order,
            ILockedObjectsToken token,
            bool canMoveGuestToNewOrder,
            IBaseOrderGuest selectedGuest,
            IReadOnlyCollection<IBaseOrderGuest> excludedGuests)
        {
            // The guest selection and excluded guests are passed through as given; this method
            // applies no filtering.
            return ShowPopupWithResult<IMoveDishesToAnotherGuestResultsModel>(new MoveDishesToAnotherGuestState(
                order,
                token,
                canMoveGuestToNewOrder,
                selectedGuest,
                excludedGuests));
        }

        public bool ShowIsCancellationChooser(ICafeSession cafeSession)
        {
            // The cash register name comes from the session without a null check. The second
            // variant reads per-position storno text when CashRegisterStornoPerPosition is set in
            // the cash server config, and plain storno text otherwise.
            return MessageBox.ShowVariant1Variant2(
                CashServerLocalResources.IsCancellationMessage,
                cafeSession.CashRegister.Name,
                CommonUILocalResources.ChequeCancelling,
                Services.Config.CashServerConfig.CashRegisterStornoPerPosition ? CommonUILocalResources.StorningPerPosition : CommonUILocalResources.Storning);
        }

        /// <summary>
        /// Открывает форму снятия мечены (и фоновое отображение снятой меры после успешной операции)
        /// </summary>
        /// <param name="barcodeProductSearchController">Контроллер поиска продукта по штрихкоду</param>
        public void ShowEgaisMarkUnsealModelPopup(IBarcodeProductSearchController barcodeProductSearchController = null)
        {
            // The controller defaults to null and is passed to the state as is.
            ShowPopup(new EgaisMarkUnsealState(barcodeProductSearchController));
        }

        /// <summary>
        /// Показывает форму маркировки для редактирования позиции заказа с коплексной продукцией.
        /// </summary>
        /// <param name="order">Модель заказа</param>
        /// <param name="dishOrderEntry">Модель позиции меню</param>
        /// <param name="parentOrderItem">Модель комплексной позиции заказа</param>
        /// <param name="productTreeFilter">Поисковый фильтр</param>
        /// <param name="canBeIgnored">Является ли продукция регулирумой маркой</param>
        /// <param name="isDeleteMark">Является ли полученный штрихкод для удаления</param>
        ///<param name="intermediateMarkBarcodes">Уже отринованные промежуточные марки</param>
        public (CommodityMarkState State, ICommodityMarkInfo CommodityMarkInfo, List<string> MarkBarcodes) ShowCommodityMarkEdit(
            IBaseOrder order,
            IDishOrderEntry dishOrderEntry,
            IProductOrderItem parentOrderItem,
            IProductTreeFilter productTreeFilter,
            bool canBeIgnored,
            bool isDeleteMark,
            IReadOnlyCollection<string> intermediateMarkBarcodes,
            IBarcodeProductSearchController barcodeProductSearchController,
            bool isSingleScanMode = true,
            int minMarksCount = 0,
            int maxMarksCount = 0
            )
        {
            // The state constructor takes productTreeFilter after isDeleteMark, unlike this
            // method's parameter list, so keep both orders in mind when adding parameters. The
            // mark count limits default to 0 and single scan mode to true.
            return ShowPopupWithResult<(CommodityMarkState State, ICommodityMarkInfo CommodityMarkInfo, List<string> MarkBarcodes)>(
                new CommodityMarkEditState(
                    order,
                    dishOrderEntry,
                    parentOrderItem,
                    canBeIgnored,
                    isDeleteMark,
                    productTreeFilter,
                    intermediateMarkBarcodes,
                    barcodeProductSearchController,
                    isSingleScanMode,
                    minMarksCount,
                    maxMarksCount));
        }

        /// <summary>
        /// Показывает форму маркировки для редактирования позиции кассового чека с коплексной продукцией.
        /// </summary>
        /// <param name="correctionChequeItemModel">Модель позиции меню</param>
        /// <param name="barcodeProductSearchController">Контроллер поиска продукта по штрихкоду</param>
        /// <param name="correctionChequeItems"> Список позиций чека</param>
        /// <param name="isDeleteMark">Является ли полученный штрихкод для удаления</param>
        public (CommodityMarkState State, ICommodityMarkInfo CommodityMarkInfo, List<string> MarkBarcodes) ShowCommodityMarkEdit(
            ICorrectionChequeItemModel correctionChequeItemModel,
            IBarcodeProductSearchController barcodeProductSearchController,
            IReadOnlyList<ICorrectionChequeItemModel> correctionChequeItems = null,
            bool isDeleteMark = false,
            int minMarksCount = 0,
            int maxMarksCount = 0)
        {
            // This variant works on a correction cheque item. The other cheque items and the mark
            // count limits are optional and forwarded unchanged.
            return ShowPopupWithResult<(CommodityMarkState State, ICommodityMarkInfo CommodityMarkInfo, List<string> MarkBarcodes)>(
                new CommodityMarkEditState(
                    correctionChequeItemModel,
                    barcodeProductSearchController,
                    correctionChequeItems,
                    isDeleteMark,
                    minMarksCount,
                    maxMarksCount));
        }

        /// <summary>
        /// Показывает форму маркировки возвращаемого товара.
        /// </summary>
        /// <param name="order">Модель заказа</param>
        /// <param name="returnProduct">product для продажи / возврата из информации о закрытом заказе</param>
        public (CommodityMarkState State, ICommodityMarkInfo CommodityMarkInfo, List<string> MarkBarcodes) ShowCommodityMarkEdit(
            IClosedOrderBaseModel order,
            IProduct returnProduct,
            IBarcodeProductSearchController barcodeProductSearchController = null
            )
        {
            // This variant is for a product taken from a closed order, with an optional barcode
            // search controller.
            return ShowPopupWithResult<(CommodityMarkState State, ICommodityMarkInfo CommodityMarkInfo, List<string> MarkBarcodes)>(
                new CommodityMarkEditState(
                    order,
                    returnProduct,
                    barcodeProductSearchController));
        }

        /// <summary>
        /// Every Navigate call in this file passes true as the second argument alongside the new
        /// screen state.
        /// </summary>
        public void NavigateToEgaisIncomingInvoices()
        {
            Navigate(new EgaisIncomingInvoicesScreenState(), true);
        }

        public void NavigateToEgaisIncomingInvoiceEdit(IEgaisIncomingInvoiceInfoModel invoice)
        {
            Navigate(new EgaisIncomingInvoiceEditState(invoice), true);
        }

        public void NavigateToEgaisIncomingInvoiceItemEdit(IEgaisIncomingInvoiceItemInfoModel item, EgaisMarkConfirm markConfirm)
        {
            Navigate(new EgaisIncomingInvoiceItemEditState(item, markConfirm), true);
        }

        public void ShowEgaisInvoiceStatusInfo(IEgaisInvoiceStatusInfo egaisInvoiceStatusInfo)
        {
            ShowPopup(new EgaisInvoiceStatusInfoState(egaisInvoiceStatusInfo));
        }

        public void NavigateToCorrectionChequeFfd10(ICashRegister cashRegister)
        {
            Navigate(new CorrectionChequeFfd10State(cashRegister), true);
        }

        public void NavigateToCorrectionCheque(ICashRegister cashRegister)
        {
            Navigate(new CorrectionChequeState(cashRegister), true);
        }

        public void NavigateToReturnProducts(ICashRegister cashRegister, IClosedOrderBaseModel order, bool isBuyChequeMode = false)
        {
            // Buy cheque mode defaults to false and is forwarded to the return screen state.
            Navigate(new ReturnProductsState(cashRegister, order, isBuyChequeMode), true);
        }

        public void NaviateToCurrentCafeSessionOrdersScreen()
        {
            Navigate(new CurrentCafeSessionOrdersScreenState(), true);
        }

        public void ShowCurrentCafeSessionOrderDetailsPopup(Guid orderId)
        {
            ShowPopup(new CurrentCafeSessionOrderDetailsPopupState(orderId));
        }

        public void ShowReturnProductsAdditionalOperationsPopup(IReturnProductsModel model)
        {
            ShowPopup(new ReturnProductsAdditionalOperationsPopupState(model));
        }

        public void ShowFullProductInfoPopup(IOrderItemModel orderItemModel)
        {
            // Time-pay services get no popup. Neither does any item that implements neither
            // IHasProduct nor IHasAllergenGroups; for example, an item implementing only
            // IOrderItemModel returns without showing anything. The argument is dereferenced
            // without a null check.
            if (orderItemModel.IsTimePayService || !(orderItemModel is IHasProduct || orderItemModel is IHasAllergenGroups))
                return;

            ShowPopup(new ProductFullInfoPopupState(orderItemModel));
        }

        public void ShowFullProductInfoPopup(IProduct product, IEnumerable<IAllergenGroup> allergenNames)
        {
            // Services are skipped here as well, so the info popup only ever opens for non-service
            // products.
            if (product.IsService)
                return;

            ShowPopup(new ProductFullInfoPopupState(product, allergenNames));
        }

        public void ShowFullProductInfoPopup(IProduct product)
        {
            if (product.IsService)
                return;

            ShowPopup(new ProductFullInfoPopupState(product));
        }

        public void ShowTechSupportPopup()
        {
            ShowPopup(new TechSupportState());
        }

        public void ShowAlertsPopup(ITableModel model)
        {
            ShowPopup(new AlertsState(model));
        }

        /// <summary>
        /// Показывает блок информации о возврате по чеку KZ
        /// </summary>
        /// <returns>Или введенная информация, если пользователь решил провести возврат, или Nothing, если пользователь отменил операцию</returns>
        public Maybe<IKzRefundChequeInfoModel> ShowKzRefundForm()
        {
            // The model from the factory goes straight into the state and, unlike the comment
            // model above, is not disposed here.
            return ShowPopupWithResult<Maybe<IKzRefundChequeInfoModel>>(new KzRefundChequeInfoEditState(ModelFactory.GetKzRefundChequeInfoModel()));
        }

        public DateTime? ShowDateNumpadPopup(DateTime selectedDate, string title = null,
            string okBtnText = null, string cancelBtnText = null)
        {
            // Title and button texts may be null; they are forwarded to the numpad model as given.
            return ShowDateNumpadPopup(ModelFactory.GetDateNumpadEdit(selectedDate, title, okBtnText, cancelBtnText));
        }

        public DateTime? ShowDatePopup(DateTime selectedDate)
        {
            return ShowDatePopup(ModelFactory.GetDateTimeEdit(selectedDate));
        }

        public DateTime? ShowDatePopup(DateTime selectedDate, DateTime minDate)
        {
            return ShowDatePopup(ModelFactory.GetDateTimeEdit(selectedDate, minDate));
        }

        public DateTime? ShowDatePopup(DateTime selectedDate, DateTime minDate, DateTime maxDate)
        {
            // Delegates to the titled overload with a null title and default button texts.
            return ShowDatePopup(selectedDate, null, minDate, maxDate);
        }

        public DateTime? ShowDatePopup(DateTime selectedDate, string title, DateTime minDate, DateTime maxDate, 
            string okBtnText = null, string cancelBtnText = null)
        {
            // The factory call takes no title, so the title is set on the model afterwards, before
            // the state is built.
            var model = ModelFactory.GetDateTimeEdit(selectedDate, minDate, maxDate, okBtnText, cancelBtnText);
            model.Title = title;
            return ShowDatePopup(model);
        }

        /// <summary>
        /// Shared by the public numpad overload. The result is the picked date, typed as nullable.
        /// </summary>
        private DateTime? ShowDateNumpadPopup(IDateNumpadModel model)
        {
            var state = new DateNumpadState(model);
            return ShowPopupWithResult<DateTime?>(state);
        }

        /// <summary>
        /// Shared by every ShowDatePopup overload. A CalendarState is built around the prepared
        /// model.
        /// </summary>
        private DateTime? ShowDatePopup(IDateTimeEditModel model)
        {
            var state = new CalendarState(model);
            return ShowPopupWithResult<DateTime?>(state);
        }

        public DateTime? ShowDateTimePopup(DateTime time, string title)
        {
            // DateTime.MinValue is passed as the minimum date.
            return ShowDateTimePopup(time, title, DateTime.MinValue);
        }

        public DateTime? ShowDateTimePopup(DateTime time, string title, DateTime minDate)
        {
            var model = ModelFactory.GetDateTimeEdit(time, minDate);
            // The dialog's raw result is reduced to a date only when the user pressed Ok.
            return ConvertToDateTime(ShowDateTimePopup(model, title));
        }

        public DateTime? ShowDateTimePopup(DateTime time, string title, DateTime minDate, string errMsg)
        {
            // This overload passes an error message to the model along with the minimum date.
            var model = ModelFactory.GetDateTimeEdit(time, minDate, errMsg);
            return ConvertToDateTime(ShowDateTimePopup(model, title));
        }

        public DateTime? ShowDateTimePopup(DateTime time, string title, DateTime minDate, DateTime maxDate,
            string okBtnText = null, string cancelBtnText = null)
        {
            var model = ModelFactory.GetDateTimeEdit(time, minDate, maxDate, okBtnText, cancelBtnText);
            return ConvertToDateTime(ShowDateTimePopup(model, title));
        }
        
        /// <summary>
        /// Starts in whichever dialog style the config last recorded and loops until the user
        /// confirms or cancels. For example, with the config set to false the date-time dialog
        /// opens; a switch request flips to the intervals dialog on the next pass, and Ok there
        /// stores true and returns its date. The style is saved only on Ok or Cancel, never on a
        /// switch.
        /// </summary>
        public DateTime? ShowDeliveryDateTimePopup(DateTime time, string title, DateTime minDate, IDeliveryModel model)
        {
            var isUsingInterval = Services.Config.UseDeliveryIntervalsDateTimeDialog;
            while (true)
            {
                // The delivery model goes to the intervals dialog as the left value of an Either.
                // The plain dialog gets the switch-to-intervals text instead.
                var newResultFactory = isUsingInterval
                    ? ShowDeliveryIntervalsDateTimePopup(
                        ModelFactory.GetDeliveryIntervalsDateTimeEdit(
                            time,
                            minDate,
                            Either<IDeliveryModel, bool>.CreateLeft(model)),
                        title)
                    : ShowDateTimePopup(
                        ModelFactory.GetDateTimeEdit(
                            time,
                            BrdLocalResources.DeliveryDateTimeSwitchToIntervals,
                            minDate),
                        title);
                switch (newResultFactory.DialogResult)
                {
                    case DateTimeEditDialogResultType.Cancel:
                        // Cancel still stores the style currently shown, so the next call opens
                        // the same dialog.
                        Services.Config.UseDeliveryIntervalsDateTimeDialog = isUsingInterval;
                        return null;
                    case DateTimeEditDialogResultType.Ok:
                        Services.Config.UseDeliveryIntervalsDateTimeDialog = isUsingInterval;
                        return newResultFactory.Date;
                    case DateTimeEditDialogResultType.SwitchRequest:
                        // The loop repeats with the other dialog, built again from the original
                        // time and minimum date.
                        isUsingInterval = !isUsingInterval;
                        break;
                    default:
                        // Any other result type is treated as invalid and throws rather than
                        // looping again.
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Unlike the public overloads, this returns the raw result, including SwitchRequest, which
        /// the delivery loop relies on.
        /// </summary>
        private DateTimeEditDialogResult ShowDateTimePopup(IDateTimeEditModel model, string title)
        {
            model.Title = title;
            var state = new DateTimeState<DateTimeView>(model);
            return ShowPopupWithResult<DateTimeEditDialogResult>(state);
        }

        private static DateTime? ConvertToDateTime(DateTimeEditDialogResult result)
        {
            // Any result other than Ok, such as Cancel or a switch request, becomes null.
            if (result.DialogResult != DateTimeEditDialogResultType.Ok)
                return null;
            return result.Date;
        }

        /// <summary>
        /// Sets the title on the model before building the state. Like the private date-time
        /// helper, it returns the raw result so callers can see switch requests.
        /// </summary>
        public DeliveryDateTimeEditDialogResult ShowDeliveryIntervalsDateTimePopup(
            IDeliveryIntervalsDateTimeEditModel model, string title)
        {
            model.Title = title;
            var state =
                new DeliveryDateTimeState<DeliveryIntervalsDateTimeView>(model);
            return ShowPopupWithResult<DeliveryDateTimeEditDialogResult>(state);
        }

        #region Hardware
        public void NavigateToHardwareSetup()
        {
            Navigate(new HardwareSetupState(), true);
        }

        public void ShowHardwareEdit(IHardwareInfo device)
        {
            // A null device fails here, before a popup is shown.
            if (device == null)
                throw new ArgumentNullException(nameof(device));

            ShowPopup(new HardwareEditState(device));
        }

        public IManageCashDrawersModel ShowManageCashDrawersPopup(CashRegister cashRegister, ObservableCollection<CashDrawerHolder> cashDrawers)
        {
            // Only the drawer collection is checked; the cash register is passed to the state even
            // if it is null.
            if (cashDrawers == null)
                throw new ArgumentNullException(nameof(cashDrawers));

            return ShowPopupWithResult<IManageCashDrawersModel>(
                new ManageCashDrawersPopupState(cashRegister, cashDrawers));
        }
        #endregion
    }
}
