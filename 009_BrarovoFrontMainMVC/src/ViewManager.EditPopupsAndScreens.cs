/*
 * Opens modal popups and navigates between screens for the front-end ViewManager. Almost every
 * public method builds a state object and hands it to one of three helpers: ShowPopupWithResult
 * when the caller needs a typed answer, ShowPopup when it only needs the popup shown, or Navigate
 * to replace the current screen. The amount-edit overloads build a model through ModelFactory, all
 * pass it to the single private ShowAmountEditPopup(IAmountEditModel), and read their result from
 * the model before it is disposed. Shared state lives in popupsStack and currentState, which the
 * main-cash check, shutdown navigation, CurrentScreenCategory and IsLockedForUpgrade inspect.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using Brarovo.Data;
using Brarovo.Framework.Common;
using Brarovo.Framework.Common.CardProcessor;
using System.Windows;
using Brarovo.Deployment;
using Brarovo.Front.Api;
using Brarovo.Front.Common.MvcFramework;
using Brarovo.Front.Common.Ui;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.CashRegister;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.ClientCardBinding;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.CompoundOrderItems;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Combos;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.CreateNewCustomer;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.CreateNewOrganization;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.CustomerBlackList;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.CustomerBlackListWarning;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.CustomerCreation;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.CustomerCreationForPayment;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.DocumentsCirculation;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.EmployeeIdentification;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Discount;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Loyalty2018;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.LoyaltyActionsMenu;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Payment;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Products.Menus;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.StopList;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Tablets;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.TimeManagement;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.ValueInput;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Controllers.Interfaces;
using Brarovo.Front.Localization.Resources;
using Brarovo.Front.Main.MVC.States;
using Brarovo.Front.Main.MVC.States.Combo;
using Brarovo.Front.Main.MVC.States.CurrentOrders;
using Brarovo.Front.Main.MVC.States.DocumentsCirculation;
using Brarovo.Front.Main.MVC.States.EntryCard.BraratroCard5;
using Brarovo.Front.Main.MVC.States.EntryCard.OldBraratroCard;
using Brarovo.Front.Main.MVC.States.Maintenance;
using Brarovo.Front.Main.MVC.States.StopList;
using Brarovo.Front.Main.MVC.States.Upgrade;
using Brarovo.CashServer.Services;
using Brarovo.CashServer.Services.Data;
using Brarovo.CashServer.Services.Data.Discounts;
using Brarovo.CashServer.Services.Data.Documents;
using Brarovo.CashServer.Services.Data.BraratroCard51.Contracts;
using Brarovo.CashServer.Services.Data.Orders;
using Brarovo.CashServer.Services.EntityBuilders.Orders;
using Brarovo.CashServer.Services.Exceptions;
using Brarovo.CashServer.Services.Extensions;
using Brarovo.Telemetry;
using ServiceCustomerCreationType = Brarovo.CashServer.Services.Data.Customers.CreationType;
using Brarovo.CashServer.Services.Data.LockInfo;
using Brarovo.Common;
using Brarovo.CashServer.Services.Data.OrderItems;
using Brarovo.CashServer.Services.FiscalDocumensts;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Fiscalization;
using Brarovo.Data.Model;
using Brarovo.Front.Common;
using Brarovo.CashServer.Services.Search;
using Brarovo.CashServer.Services.Configs;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Deliveries;
using Brarovo.CashServer.Services.VatInvoice;
using Container = Brarovo.CashServer.Services.Data.Container;

namespace Brarovo.Front.Main.MVC
{
    public sealed partial class ViewManager : DependencyObject, IViewManager, IViewManagerBase, IViewManagerForApi
    {
        #region Popups

        /// <returns>null if user cancels adding a product</returns>
        public decimal? ShowAmountEditPopup(IProduct dish, decimal currentAmount, decimal minimumAmount,
            decimal maximumAmount, bool isInteger, decimal? fractionalMaxValue = null)
        {
            // The model is disposed when the using block ends, so every value the caller gets back
            // is read from InputValue inside the block, before return.
            using (var amountEditModel =
                    ModelFactory.GetAmountEdit(dish, currentAmount, minimumAmount, maximumAmount, isInteger))
            {

                // Input switches to keyboard mode only when both License.IsMultiQtyMarksActive and
                // dish.CanSetMark() are true; otherwise the mode the factory set is kept.
                if (Services.License.IsMultiQtyMarksActive && dish.CanSetMark())
                {
                    amountEditModel.InputValue.Mode = NumberValueInputModelMode.ByKeyboard;
                }

                // FractionalMaxValue is overwritten only when the caller passes one; with null the
                // limit from ModelFactory.GetAmountEdit stays in force.
                if (fractionalMaxValue != null)
                {
                    amountEditModel.InputValue.FractionalMaxValue = fractionalMaxValue.Value;
                }

                // The private overload returns true when the amount is accepted. For example,
                // accepting 2.5 returns 2.5, and cancelling returns null, which callers treat as
                // abandoning the product.
                return ShowAmountEditPopup(amountEditModel)
                    ? amountEditModel.InputValue.DecimalValue
                    : (decimal?)null;
            }
        }

        /// <returns>null if user cancels adding a product</returns>
        public decimal? ShowAmountEditPopup(IOrderItemComboModel combo)
        {
            // The combo overload makes no keyboard-mode or fractional-limit changes and returns
            // only the entered number.
            using (var amountEditModel = ModelFactory.GetAmountEdit(combo))
            {
                return ShowAmountEditPopup(amountEditModel) ? amountEditModel.InputValue.DecimalValue : (decimal?)null;
            }
        }

        /// <returns>null if user cancels adding a product, new value and current container otherwise</returns>
        public Pair<decimal, IContainer>? ShowAmountEditPopup(IOrderItemProductModel product)
        {
            using (var amountEditModel = ModelFactory.GetAmountEdit(product))
            {

                // Unlike the IProduct overload, this one also requires the dish not to use balance
                // for selling before forcing keyboard input.
                if (Services.License.IsMultiQtyMarksActive && product.Dish.CanSetMark() && !product.Dish.UseBalanceForSell)
                {
                    amountEditModel.InputValue.Mode = NumberValueInputModelMode.ByKeyboard;
                }

                // Along with the number, the container selected in the popup (CurrentContainer) is
                // returned, so the caller can apply both the amount and the container.
                return ShowAmountEditPopup(amountEditModel)
                    ? new Pair<decimal, IContainer>(amountEditModel.InputValue.DecimalValue,
                        amountEditModel.CurrentContainer)
                    : (Pair<decimal, IContainer>?)null;
            }
        }

        /// <returns>null if user cancels adding a product, new value and current container otherwise</returns>
        public Pair<decimal, IContainer>? ShowAmountEditPopup(IOrderItemCompoundModel compound)
        {
            // Same flow as the order-item product overload, but without the keyboard-mode switch.
            using (var amountEditModel = ModelFactory.GetAmountEdit(compound))
            {
                return ShowAmountEditPopup(amountEditModel)
                    ? new Pair<decimal, IContainer>(amountEditModel.InputValue.DecimalValue,
                        amountEditModel.CurrentContainer)
                    : (Pair<decimal, IContainer>?)null;
            }
        }

        /// <returns>null if user cancels printing a product, new value and decision whether to print a barcode label otherwise</returns>
        public Pair<decimal, bool>? ShowAmountEditPopup(IProduct product, decimal amount,
            bool canDisablePrintBarcodeLabel)
        {
            // canDisablePrintBarcodeLabel goes to the factory. The second half of the result is
            // the model's PrintBarcodeLabelRequired flag as left by the popup.
            using (var amountEditModel = ModelFactory.GetAmountEdit(product, amount, canDisablePrintBarcodeLabel))
            {
                return ShowAmountEditPopup(amountEditModel)
                    ? new Pair<decimal, bool>(amountEditModel.InputValue.DecimalValue,
                        amountEditModel.PrintBarcodeLabelRequired)
                    : (Pair<decimal, bool>?)null;
            }
        }

        /// <summary>
        /// The state produces the ContainerMeasurementInfo result directly, without any
        /// intermediate model built here.
        /// </summary>
        public ContainerMeasurementInfo ShowInventoryItemAmountEditPopup(IProduct product, ContainerMeasurementInfo measurementInfo)
        {
            return this.ShowPopupWithResult(new InventoryItemAmountEditState(product, measurementInfo));
        }

        /// <summary>
        /// args carries either an existing compound item to edit or the parameters for creating a
        /// new one, and the state handles both cases.
        /// </summary>
        public ICompoundOrderItem ShowCompoundOrderItemEditPopup(Either<ICompoundOrderItem, CompoundItemCreateParams> args, IProductTreeFilter productFilter, IBaseOrder order)
        {
            return this.ShowPopupWithResult(new CompoundOrderItemEditState(args, productFilter, order));
        }

        /// <summary>
        /// Отображает окно выбора комбо
        /// </summary>
        /// <param name="args">Параметры комбо для выбора</param>
        /// <param name="productFilter">Фильтр продуктов</param>
        /// <returns>Пара значений <see cref="IBaseOrder"/> - данные заказа с прогрессом выбора комбо, 
        /// <see cref="IBaseOrderBuilder"/> - построитель для этого заказа, null - если операция отменена</returns>
        public Pair<IOrderComboBuilder, IBaseOrderBuilder>? ShowComboEditPopup(BaseComboInputParams args, IProductTreeFilter productFilter)
        {
            // The result pairs the combo builder holding the selection progress with the order
            // builder, or is null when the selection is cancelled.
            return this.ShowPopupWithResult(new ComboEditState(args, productFilter));
        }

        /// <summary>
        /// Инициализирует шаг редактирования простого блюда комбо как дочернего модального состояния <see cref="ComboEditState"/>
        /// </summary>
        /// <param name="model">Данные для окна редактирования продукта комбо</param>
        /// <returns>Дочернее модальное состояние</returns>        
        public IDisposable ShowComboSimpleProductEditStep(IComboSimpleProductEditModel model)
        {
            // The state is created but not shown through ShowPopup here. The caller receives it as
            // an IDisposable and is responsible for disposing it.
            return new ComboSimpleProductEditState(model);
        }

        /// <summary>
        /// Инициализирует шаг редактирования блюда-компаунда комбо как дочернего модального состояния <see cref="ComboEditState"/>
        /// </summary>
        /// <param name="model">Данные для окна редактирования продукта</param>
        /// <param name="args">Данные о элементе для <see cref="CompoundOrderItemEditState"/></param>
        /// <param name="productFilter">Фильтр продуктов</param>
        /// <param name="order">Заказ</param>
        /// <param name="popup">Попап для закрытия состояния, если некорректно внесли модификаторы и нажали отмена</param>
        /// <returns>Дочернее модальное состояние</returns>
        public IDisposable ShowComboCompoundProductEditStep(IComboCompoundProductEditModel model,
            Either<ICompoundOrderItem, CompoundItemCreateParams> args, IProductTreeFilter productFilter, IBaseOrder order, IPopup popup)
        {
            // As with the simple-product step, the caller owns the returned state. The popup is
            // passed through so the state can close it.
            return new ComboCompoundProductEditState(model, args, productFilter, order, popup);
        }

        public Pair<bool, TimeSpan?> ShowTimePayServiceTimeLimitEditPopup(IOrderItemTimePayServiceModel timePayService)
        {
            // The result pairs a flag with an optional time limit, both produced by the state.
            var state = new TimePayServiceTimeLimitEditState(timePayService);

            return this.ShowPopupWithResult(state);
        }

        /// <returns>Is amount ok</returns>
        private bool ShowAmountEditPopup(IAmountEditModel model)
        {
            // This is the single point where every amount-edit overload actually shows the popup.
            // The bool tells the overloads whether to read DecimalValue or return null.
            return this.ShowPopupWithResult(new AmountEditState(model));
        }

        public int? ShowPriceTicketsCountPopup()
        {
            // The nullable count comes straight from BarcodeCountState.
            var state = new BarcodeCountState();
            return this.ShowPopupWithResult(state);
        }

        /// <returns>IsSuccess</returns>
        public bool ShowDiscountPopup(IOrderModel order, IDeliveryModel delivery,
            ILoyaltyModel loyaltyActions, ILockedObjectsToken token)
        {
            // Arguments are validated before telemetry starts, so no activity is recorded for an
            // invalid call. delivery and loyaltyActions may still be null.
            if (order == null) throw new ArgumentNullException(nameof(order));
            if (token == null) throw new ArgumentNullException(nameof(token));
            // Only the plain discount popup starts a telemetry activity; the cash-discount variant
            // below does not.
            BrarovoActivity.TryStartActivity(nameof(ShowDiscountPopup));
            // DiscountsEditType.Discount selects the ordinary discount mode of the shared
            // DiscountScreenState.
            return this.ShowPopupWithResult(new DiscountScreenState(order, delivery, loyaltyActions, token, DiscountsEditType.Discount));
        }
        /// <returns>IsSuccess</returns>
        public bool ShowDiscountCashPopup(IOrderModel order, IDeliveryModel delivery,
            ILoyaltyModel loyaltyActions, ILockedObjectsToken token, ISplitByDishInfo splitByDishInfo = null, Guid? guestId = null, PaymentSplitMode? paymentSplitMode = null)
        {
            if (order == null) throw new ArgumentNullException(nameof(order));
            if (token == null) throw new ArgumentNullException(nameof(token));
            // The same screen runs in CashDiscount mode. The optional split info, guest id and
            // split mode are forwarded unchanged, and null means they were not supplied.
            return this.ShowPopupWithResult(new DiscountScreenState(order, delivery, loyaltyActions, token, DiscountsEditType.CashDiscount, splitByDishInfo, guestId, paymentSplitMode));
        }

        public string ShowInputDiscountCardNumberPopup(EventHandler<MultiCardRolledEventArgs> cardRolledHandler)
        {
            // The card-rolled handler is given to the state, so card events raised while the popup
            // is open reach the caller.
            var state = new InputDiscountCardNumberState(cardRolledHandler);

            return this.ShowPopupWithResult(state);
        }

        public void ShowOrderMoveOperationsPopup(IOrderModel order, ILockedObjectsToken token)
        {
            // No result is returned, so any effect of the popup is visible only through order and
            // token.
            ShowPopup(new OrderMoveOperationsPopupState(order, token));
        }

        public void ShowAllWaiterOrdersPopup(IWaiterModel waiter)
        {
            ShowPopup(new AllWaiterOrdersState(waiter));
        }

        public void ShowWaiterOrdersPopup()
        {
            ShowPopup(new WaiterOrdersPopupState());
        }

        public void ShowCashRegistersInfo(IList<ICashRegisterInfoModel> data)
        {
            // The list is passed by reference to the state for display.
            this.ShowPopup(new CashRegistersInfoState(data));
        }

        public IAttendanceEditModel ShowAttendanceEditPopup(IAttendanceModel attendanceModel, ITimeIntervalModel timeIntervalModel, IUser user)
        {
            var state = new AttendanceEditState(attendanceModel, timeIntervalModel, user);

            return this.ShowPopupWithResult(state);
        }

        public ISplitProductResult ShowSplitProductPopup(decimal productAmount, int guestCount, bool displayGuests, bool fractionAmountForbidden)
        {
            // The split model is built from the raw amounts and flags first, and the state returns
            // its result.
            var state = new SplitProductState(ModelFactory.GetSplitProduct(productAmount, guestCount, displayGuests, fractionAmountForbidden));
            return this.ShowPopupWithResult(state);
        }

        public int? ShowPastOrderSearchPopup()
        {
            // The bounds passed are 1 and 99999999, the largest eight-digit number; input outside
            // them is rejected by ShowIntegerPopup.
            return ShowIntegerPopup(PastOrdersLocalResources.SearchPastOrderWindowHint, maxValue: 99999999, minValue: 1); // строго 8 цифр, как в isBO
        }

        public IClosedOrderBaseModel ShowPastOrdersPopup(int searchNumber, IEnumerable<IClosedOrderInfoModel> closedOrders,
            IEnumerable<IPastOrderModel> pastOrders, bool selectionMode)
        {
            // selectionMode is passed on to the screen state, and the chosen closed order, if any,
            // is returned.
            var state = new PastOrdersScreenState(searchNumber, closedOrders, pastOrders, selectionMode);

            return this.ShowPopupWithResult(state);
        }

        public bool ShowMainCashUnavialiableWindow()
        {
            // While the main controller is stopping, no popup is opened and false is returned.
            if (MainControllerInstance.Instance.StopRequested) return false;
            // Only the topmost popup is inspected. If it is already this screen, a second copy is
            // not stacked and false is returned. The null-conditional Peek allows a null entry on
            // the stack.
            if (popupsStack.Count > 0)
            {
                if (popupsStack.Peek()?.State is MainCashUnavailableScreenState)
                {
                    return false;
                }
            }
            var state = new MainCashUnavailableScreenState();

            // The bool from ShowPopup is returned to the caller as the outcome of the window.
            return ShowPopup(state);
        }
        #endregion

        #region Navigation
        public void NavigateToDocuments(bool keepCurrentStateInHistory = true)
        {
            // The number of documents visible to the current user is recorded as a string tag
            // before the screen changes.
            BrarovoMetrics.RecordWithTag(nameof(NavigateToDocuments),
                "VisibleDocumentsCount", ModelFactory.AllOrders.CurrentUserVisibleDocuments.Count.ToString());
            // By default the current state stays in history, so the user can go back from the
            // documents list.
            Navigate(new CurrentDocumentsState(), keepCurrentStateInHistory);
        }

        public void NavigateToCurrentOrdersScreen(bool keepCurrentStateInHistory = true)
        {
            // Same pattern as the documents screen, with the open-orders state.
            Navigate(new CurrentOpenOrdersState(), keepCurrentStateInHistory);
        }
        public void NavigateToClosedOrders(bool keepCurrentStateInHistory = true)
        {
            Navigate(new CurrentClosedOrdersState(), keepCurrentStateInHistory);
        }
        public void NavigateToPreliminaryOrders(bool keepCurrentStateInHistory = true)
        {
            Navigate(new CurrentPreliminaryOrdersState(), keepCurrentStateInHistory);
        }

        public void NavigateToManualLinkCashDrawers()
        {
            // No history flag is passed, so Navigate's own default applies.
            Navigate(new ManualLinkCashDrawersState());
        }
        #endregion

        #region Screens

        public void NavigateToLoadingState()
        {
            // The loading screen is reached through Navigate, so it replaces the current screen
            // rather than stacking over it.
            Navigate(new LoadingScreenState());
        }

        public bool TryNavigateToShutdownState()
        {
            // All popups must close first. If any refuses, false is returned and nothing else
            // changes.
            if (!TryClosePopups()) return false;
            // Once the popups are closed, a failed navigation is treated as an error and throws
            // instead of returning false.
            if (!Navigate(new ShutdownScreenState())) throw new InvalidOperationException("Cannot navigate to shutdown screen");
            // теперь из этого окна ловить события, переходить в другое состояние и закрывать попапы запрещено
            DisableGoBack();
            // true is reached only after the popups are closed, the shutdown screen is shown and
            // going back is disabled.
            return true;
        }

        public bool ShowUnbindCashDrawer(ICafeSession cafeSession,
                                         ICashDrawerHolder cashDrawerHolder, IUser selectedWaiter, IList<IUser> waiters)
        {
            // The result is the bool the unbind state produces for the chosen waiter and drawer
            // holder.
            var state = new UnbindCashDrawerState(cafeSession, cashDrawerHolder, selectedWaiter, waiters);
            return this.ShowPopupWithResult(state);
        }


        public IDeliveryProblemDataEditModel ShowDeliveryProblemDataEditPopup(bool hasProblem, string problemComment, string rideStatusProblemComment)
        {
            // The edited problem data comes back as the state's model.
            var state = new DeliveryProblemDataEditState(hasProblem, problemComment, rideStatusProblemComment);
            return this.ShowPopupWithResult(state);
        }

        public IDeliveryOrderTypeChooserModel ShowDeliveryOrderTypeChooserEditPopup(IOrderType[] availableOrderTypes, IOrderType[] preSelectedOrderTypes)
        {
            var state = new DeliveryOrderTypeChooserEditState(availableOrderTypes, preSelectedOrderTypes);
            return this.ShowPopupWithResult(state);
        }

        public CreateNewStreetModel ShowStreetEditPopup(string streetName)
        {
            // The popup is seeded with the street name and returns the model the user filled in.
            var state = new StreetEditState(streetName);
            return this.ShowPopupWithResult(state);
        }

        public CreateNewAddressModel ShowAddressEditPopup(IAddressModel address, string title)
        {
            var state = new AddressEditState(address, title);
            return this.ShowPopupWithResult(state);
        }

        public bool ShowCustomerBlackListInfoEditPopup(ICustomerBlackListInfoEditModel customerBlackListInfoEditModel)
        {
            // The bool is whatever the black-list edit state reports when it closes.
            var state = new CustomerBlackListEditState(customerBlackListInfoEditModel);
            return this.ShowPopupWithResult(state);
        }

        public bool ShowCustomerInBlackListWarningPopup(
            ICustomerInBlackListWarningModel customerInBlackListWarningModel)
        {
            var state = new CustomerInBlackListWarningState(customerInBlackListWarningModel);
            return this.ShowPopupWithResult(state);
        }


        public ICustomerAdditionalInfoModel ShowCustomerAdditionalInfoPopup(ICustomerModel customerModel)
        {
            // The additional-info model produced by the state is returned to the caller.
            var state = new CustomerAdditionalInfoState(customerModel);

            return this.ShowPopupWithResult(state);
        }

        public void ShowCustomerSearchEditPopup()
        {
            // No state is created here; the customer operations controller runs the whole
            // search-or-create flow.
            Controllers.GetCustomersOperations().SearchOrGetNewCustomer();
        }

        public void ShowOrganizationSearchEditPopup()
        {
            // Creating a new organization is offered only when e-invoicing is enabled, and a
            // permission check is always requested.
            Controllers.GetCustomersOperations().SearchOrGetNewOrganization(checkPermission: true, showCreateNew: Services.VatInvoice.IsEInvoiceEnabled);
        }

        public CustomerWithDiscountCardInfo ShowCustomerEditPopup(ICustomerEntity customer)
        {
            if (customer == null) throw new ArgumentNullException(nameof(customer));
            // ShowCheckPermission returns null when access is not granted; the method then returns
            // null without opening the editor.
            var permission = MessageBox.ShowCheckPermission(Permission.CAN_ACCESS_GUEST);
            if (permission == null)
                return null;
            return this.ShowPopupWithResult(new CustomerEditState(customer));
        }

        public bool ShowCustomerReadOnlyInfoPopup(ICustomerEntity customer, Permission permission, IBaseOrderBuilder orderBuilder, bool canUnbindCustomer)
        {
            if (customer == null) throw new ArgumentNullException(nameof(customer));
            if (permission == null) throw new ArgumentNullException(nameof(permission));
            if (orderBuilder == null) throw new ArgumentNullException(nameof(orderBuilder));

            // A denied permission returns false before any wallet request is made.
            if (MessageBox.ShowCheckPermission(permission) == null) return false;
            UserWalletsInfo userWalletsInfo = null;
            // Wallet balances are fetched only when the card service is available and the order
            // builder holds authorization data; otherwise userWalletsInfo stays null.
            if (Services.BraratroCard51.IsAvailable && orderBuilder.BraratroCard51Info.AuthorizationData != null)
            {
                try
                {
                    // The balance request runs under a progress bar with the in-progress text.
                    userWalletsInfo = ExecuteWithProgressBar(Services.BraratroCard51.GetWalletsBalances(orderBuilder.BraratroCard51Info.AuthorizationData), BrarovoCard5LocalResources.GetWalletsBalancesInProgress);
                }
                catch (BraratroCard51Exception e)
                {
                    // Only BraratroCard51Exception is caught. Its message is shown, and the info
                    // popup still opens with no wallet data. Other exceptions propagate.
                    MessageBox.ShowError(e.Message);
                }
            }
            return this.ShowPopupWithResult(new CustomerReadOnlyInfoState(customer, orderBuilder, canUnbindCustomer, userWalletsInfo));
        }

        #endregion

        #region Maintenance

        public void NavigateToEmergencyCloseCafeSession()
        {
            // Navigates to the emergency session-close screen, replacing the current screen.
            this.Navigate(new EmergencyCloseCafeSessionState());
        }

        public void NavigateToManualResetLocks()
        {
            // Same navigation pattern, for manual lock reset.
            this.Navigate(new ManualResetLocksState());
        }
        #endregion

        #region Upgrade

        public void ShowUpdateProgressPopup(DeploymentUpdateContext context)
        {
            // The update context is handed to the progress state, and no result is awaited.
            var state = new UpdateProgressScreenState(context);
            ShowPopup(state);
        }

        #endregion

        public ScreenCategory CurrentScreenCategory
        {
            get
            {
                // Checks run in order and the first match wins. A state matching several types
                // gets the earliest category listed.
                if (currentState is LoginScreenState)
                    return ScreenCategory.Authorization;

                if (currentState is AdditionalOperationsState)
                    return ScreenCategory.Blocking;

                if (currentState is IOrderEditState)
                    return ScreenCategory.Order;

                if (currentState is PaymentScreenState)
                    return ScreenCategory.Payment;

                if (currentState is DeliveryEditStateBase)
                {
                    return ScreenCategory.Delivery;
                }

                // Any other state, including a null currentState (for which every is test is
                // false), yields Unknown.
                return ScreenCategory.Unknown;
            }
        }

        /// <summary>
        /// True only while the current state is the upgrade lock screen; popups on top of it do not
        /// change this.
        /// </summary>
        public bool IsLockedForUpgrade => currentState is UpgradeLockScreenState;

        #region ErrorReport 
        public void ShowErrorReport(IMainWindow mainWindow, string exception, string previousSteps,
            int hResult)
        {
            // Without a main window, nothing is shown. Apart from this check, mainWindow is not
            // used here.
            if (mainWindow == null)
                return;

            // The report state receives the exception text, the previous steps and the HRESULT
            // unchanged.
            var state = new ErrorReportState(exception, previousSteps, hResult);

            ShowPopup(state);
        }
        #endregion

        #region Stop list

        public void ShowStopListProductAmountEditPopup(IProduct product)
        {
            // The stop-list amount editor opens as a popup with no result; any change happens
            // inside the state.
            ShowPopup(new StopListProductAmountEditState(product));
        }

        public void ShowStopListSettings()
        {
            // The stop-list settings popup takes no arguments and returns nothing.
            ShowPopup(new StopListSettingsState());
        }

        #endregion

        public void ShowCookedProductsPopup()
        {
            // The cooked-products popup follows the same fire-and-forget pattern.
            ShowPopup(new CookedProductsPopupState());
        }

        public IGuestUser ShowClientCardInputPopup(string requiredCardTrack = null)
        {
            // The optional required card track is passed to the model factory. The state returns
            // the guest user that matched the card.
            var clientCardInputModel = ModelFactory.GetClientCardInput(requiredCardTrack);
            return this.ShowPopupWithResult(new ClientCardInputState(clientCardInputModel));
        }

        public ICustomerEntity ShowBraratroCard5ClientCardInputPopup(string requiredCardTrack = null)
        {
            // This uses the same factory method as ShowClientCardInputPopup, but a different
            // state, which returns a customer entity instead of a guest user.
            var braratro5LoyaltyInputModel = ModelFactory.GetClientCardInput(requiredCardTrack);
            return this.ShowPopupWithResult(new BraratroCard5ClientCardInputState(braratro5LoyaltyInputModel));
        }
    }
}
