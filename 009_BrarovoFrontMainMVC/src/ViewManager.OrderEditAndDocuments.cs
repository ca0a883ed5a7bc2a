/*
 * Opens order editing, payment, document, personnel and card-authorization screens and popups, and
 * in each case builds a state object and hands it to Navigate, ShowPopup or ShowPopupWithResult.
 * The longest path starts at TryNavigateToCashPageOrBackSafe. It validates the order, checks
 * permissions and cash-register readiness, and asks the server for the list of orders to pay. It
 * then merges their lock tokens and calls TryNavigateToCashPage. That method first diverts to an
 * open problem payment or prepay order, if there is one, before building the payment screen state.
 * Some popups use per-popup flags, set before showing and cleared afterward, to block a second
 * instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;
using System.Windows;
using Brarovo.CashServer.Agent.Print;
using Brarovo.CashServer.Data;
using Brarovo.CashServer.Services;
using Brarovo.CashServer.Services.Data;
using Brarovo.CashServer.Services.Data.Documents;
using Brarovo.CashServer.Services.Data.BraratroCard51;
using Brarovo.CashServer.Services.Data.BraratroCard51.Contracts;
using Brarovo.CashServer.Services.Data.LockInfo;
using Brarovo.CashServer.Services.Data.Orders;
using Brarovo.CashServer.Services.Data.PreliminaryOrders;
using Brarovo.CashServer.Services.EntityBuilders.Deliveries;
using Brarovo.CashServer.Services.EntityBuilders.Orders;
using Brarovo.CashServer.Services.Exceptions;
using Brarovo.CashServer.Services.Extensions;
using Brarovo.Data;
using Brarovo.Framework.Common;
using Brarovo.Framework.Data;
using Brarovo.Front.Common;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Deliveries;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.DocumentsCirculation;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Orders;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.TimeManagement;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Localization.Resources;
using Brarovo.Front.Main.MVC.States;
using Brarovo.Front.Main.MVC.States.DocumentsCirculation;
using Brarovo.Front.Main.MVC.States.BraratroCard51;
using Brarovo.Telemetry;

namespace Brarovo.Front.Main.MVC {
	public sealed partial class ViewManager : DependencyObject, IViewManager {
		/// <summary>
		/// Returns false when the flow stops before payment, and each such exit records a failure
		/// reason. Returns true when the payment screen opens, or when the method navigates back
		/// instead, either because there is nothing to pay or because a multi-order payment could
		/// not start.
		/// </summary>
		public bool TryNavigateToCashPageOrBackSafe(IBaseOrderBuilder orderBuilder, bool checkCanAuthPaymentPermissionAtEnter, bool allowGoBack, bool navigationFromOrderEdit, ILockedObjectsToken token, DeliveryAdditionalPaymentData deliveryAdditionalPaymentInfo = null, OrganizationDetailsInfo organizationDetailsInfo = null, IReadOnlyDictionary<Guid, OrganizationDetailsInfo> detailedOrganizationDetailsInfo = null, Guid? splitPaymentParentOrderId = null) {
			BrarovoMetrics.Record("TryNavigateToCashPageOrBackSafe");
			if (orderBuilder == null) {
				throw new ArgumentNullException("orderBuilder");
			}
			if (token == null) {
				throw new ArgumentNullException("token");
			}
			// Asking to return to a split-payment parent without the split-bill license throws an
			// exception instead of returning false, so the caller sees an exception rather than a
			// failed navigation.
			if (splitPaymentParentOrderId != null && !ServiceFactory.Instance.License.IsSplitBillBetweenGuestsActive()) {
				throw new InvalidOperationException(
					"Cannot return to split payment parent order without SPLIT_BILL_BETWEEN_GUESTS regional feature or without module id SplitBillBetweenGuests.");
			}

			// Navigation stops if the common order type cannot be filled for this order.
			if (!Controllers.GetOrderOperations().TryFillCommonOrderTypeIfRequired(orderBuilder, OrderTypeFillRequirements.ObjectManipulation, token, false)) {
				BrarovoActivity.SetFailureReason("orderType.IsEmpty");
				return false;
			}
			// CAN_AUTH_PAYMENT is always in the list, and the fiscalize-before-payment permission
			// is added only when the restaurant section prints the fiscal cheque before payment.
			// The list is checked only when checkCanAuthPaymentPermissionAtEnter is set, and a
			// null result counts as refusal.
			var permissionList = new List<Permission> {Permission.CAN_AUTH_PAYMENT};
			if (orderBuilder.RestaurantSection.FiscalChequeBeforePayment) {
				permissionList.Add(Permission.CAN_FISCALIZE_ORDER_BEFORE_PAYMENT);
			}
			if (checkCanAuthPaymentPermissionAtEnter && MessageBox.ShowCheckPermissions(permissionList, false, PermissionsCheckMode.Nonstop) == null) {
				BrarovoActivity.SetFailureReason(string.Join(",", permissionList) + " - Check permission returned false");
				return false;
			}
			// The answer has three states. Null means undetermined and aborts the flow. True
			// selects the default cash register. False leaves cashRegister null, which skips the
			// register info check below.
			var shouldOrderBePaidOnMaincashRegister = Controllers.GetOrderOperations().ShouldOrderBePaidOnMainCashRegister(orderBuilder);
			if (shouldOrderBePaidOnMaincashRegister == null) {
				BrarovoActivity.SetFailureReason("Order should be paid on main cash register, but the value is not set");
				return false;
			}
			// Service printing and delayed-item printing happen only when leaving order edit, and
			// they run before the cash register is checked, so they run even if that check later
			// fails.
			if (navigationFromOrderEdit) {
				Controllers.GetOrderOperations().ServicePrintOnOrderExit(orderBuilder, false, token);
				Services.Orders.PrintDelayedItems(orderBuilder, token, null);
			}
			var cashRegister = shouldOrderBePaidOnMaincashRegister.Value ? Services.LocalDevices.DefaultCashRegister : null;
			if (cashRegister != null) {
				var cashRegisterInfoResult = ChequePrinterDriverHelper.GetCashRegisterInfo(cashRegister);
				// The result must both be a CashRegisterResult and report success. If it does not,
				// the error text includes the driver's message when one is present, or falls back
				// to a generic "no cash register info" text, with the register name quoted in both
				// cases.
				if (!(cashRegisterInfoResult is CashRegisterResult) || !cashRegisterInfoResult.Success) {
					Log.Info("Couldn't get cash register info from “" + cashRegister.Name + "” " +
						$"({((IWithId<Guid>) cashRegister).Id}) before executing serial operation, received {cashRegisterInfoResult.GetType().Name} " +
						$"“{cashRegisterInfoResult.Message}” (success = {cashRegisterInfoResult.Success})");
					var error = !string.IsNullOrEmpty(cashRegisterInfoResult.Message)
						? string.Format(CashServerLocalResources.CashRegisterErrorFormat, "\"" + cashRegister.Name + "\"", cashRegisterInfoResult.Message)
						: string.Format(CashServerLocalResources.NoCashRegisterInfoBeforeCashOperation, "\"" + cashRegister.Name + "\"");
					MessageBox.ShowError(error);
					BrarovoActivity.SetFailureReason(error);
					return false;
				}
			}
			var currentUser = CurrentUser;
			ICashRegister cashRegisterForReturnCheque = null;
			// Splitting is considered only for orders fiscalized before payment, and only when
			// they are not paid on the main register or the group uses several taxation systems.
			// If a split is needed, the user must confirm it and a register for the return cheque
			// must exist. That register is then passed to GetOrdersList.
			if (orderBuilder.IsFiscalizedBeforePayment()) {
				if (!shouldOrderBePaidOnMaincashRegister.Value || Services.Config.Group.Current.IsMultiTaxationSystemsConfiguration()) {
					var needToSplit = ExecuteWithProgressBar(() => Services.MainCashOrderPayment.NeedToSplit(orderBuilder.Id), PaymentPageLocalResources.OrderInfoUpdating);
					if (needToSplit) {
						var messageBoxResult = MessageBox.ShowOkCancel(OrderScreenLocalResources.MustSplitFiscalizedOrderQuestion, CommonUILocalResources.Warning);
						if (!messageBoxResult) {
							BrarovoActivity.SetFailureReason("Canceled: needToSplit = true but willSplit = false");
							return false;
						}
						cashRegisterForReturnCheque = Controllers.GetOrderOperations().GetCashRegisterForReturnFiscalChequeBeforePayment(orderBuilder);
						if (cashRegisterForReturnCheque == null) {
							MessageBox.ShowWarning(WaiterDebtLocalResources.OrderWillNotSplited);
							BrarovoActivity.SetFailureReason(WaiterDebtLocalResources.OrderWillNotSplited);
							return false;
						}
					}
				}
			}
			IReadOnlyCollection<OrderPaymentInfo> orders = null;
			// Only CashRegisterOperationException is turned into an error message and a false
			// result; any other exception propagates to the caller.
			try {
				orders = ExecuteWithProgressBar(() => Services.Orders.GetOrdersList(orderBuilder, currentUser, cashRegister, true, token, CallerDeterminator, cashRegisterForReturnCheque), PaymentPageLocalResources.OrderInfoUpdating);
			} catch (CashRegisterOperationException ex) {
				MessageBox.ShowError(ex.Message);
				BrarovoActivity.SetFailureReason(ex.Message);
				return false;
			}

			// An empty list means there is nothing to pay, so the method goes back and reports
			// success.
			if (!orders.Any()) {
				NavigateBackSafe();
				return true;
			}
			// The lock tokens of all returned orders are combined into one token, which is used
			// for the recalculation, the fallback delivery edit and the payment screen.
			var tokenSum = orders.Select(opi => opi.Token).Concat();

			// For delivery orders, orders in Bill status with no items, counting included
			// children, are dropped. If that would leave nothing, an error is shown and delivery
			// edit opens instead. The using block disposes every returned order entry when it
			// exits.
			var orderBuilderDeliveryOrder = orderBuilder as IDeliveryOrderBuilder;
			if (orderBuilderDeliveryOrder != null) {
				var filteredOrders = orders.Where(info =>
					info.OrderBuilder.Status != OrderStatus.Bill || info.OrderBuilder.Items.WithIncludedChildren().Any()).ToList();
				if (filteredOrders.Any()) {
					orders = filteredOrders;
				} else {
					//это данный код обычно не должен выполняться, но на всякий случай
					MessageBox.ShowError(CashServerLocalResources.CannotNavigateToPayment);
					using (var orderCounts = new CompositeDisposable(orders)) {
						var deliveryOrderToOpenFromWaiterDebt = orderBuilderDeliveryOrder.ToBaseOrder();
						var result = NavigateToDeliveryEdit(deliveryOrderToOpenFromWaiterDebt, deliveryOrderToOpenFromWaiterDebt.Delivery.GetCustomer(), false, tokenSum, false);
						if (!result) {
							BrarovoActivity.SetFailureReason("NavigateToDeliveryEdit - returned false");
						}
						return result;
					}
				}
			}
				
			// Prepay and deposit are recalculated across all returned orders before payment. The
			// order and delivery models are refreshed only when the group settings require orders
			// to be split.
			Services.Orders.RecalculatePrepayAndDeposit(orders.Select(x => x.OrderBuilder), tokenSum);
			if (Services.Orders.NeedToSplitOrderBySettings(Services.Config.Group.Current)) {
				ModelFactory.UpdateOrders();
				ModelFactory.UpdateDeliveries();
			}
			// CompositeDisposable disposes each OrderPaymentInfo when this block exits, including
			// the early returns inside it.
			using (var orderCounts = new CompositeDisposable(orders)) {
				// Customer discounts and price categories are reset only for orders that are
				// neither delivery nor banquet.
				if (!orderBuilder.IsDeliveryOrBanquetOrder()) {
					Controllers.GetOrderOperations().ResetAllCustomersDiscountsAndPriceCategoriesIfRequired(orderBuilder, orderBuilder.IsReserveOrder(), token);
				}
				// Each order is paired with its split info, and its entity is looked up again by
				// id rather than taken from the builder.
				var ordersPaymentInfo = new OrdersPaymentInfo(
					orders.Select(x => Tuples.Pair(Services.FrontEntities.Get<IBaseOrderEntity>(x.OrderBuilder.Id), x.OrderSplitInfo)),
					splitPaymentParentOrderId);

				// This is captured before the call. With two orders, a failed
				// TryNavigateToCashPage leads to NavigateBackSafe and a result of true. With one
				// order, the same failure returns false.
				var navigated = ordersPaymentInfo.Orders.Count > 1;

				// The payment screen starts with a zero sum and no payment type. Permissions are
				// not rechecked here because the optional check already ran above.
				if (!TryNavigateToCashPage(
					ordersPaymentInfo,
					0,
					null,
					false,
					allowGoBack,
					tokenSum,
					deliveryAdditionalPaymentInfo,
					organizationDetailsInfo,
					detailedOrganizationDetailsInfo)) {

					if (navigated) {
						NavigateBackSafe();
						return true;
					}
					BrarovoActivity.SetFailureReason("TryNavigateToCashPage - returned false");
					return false;
				}
			}
			return true;
		}

		public bool TryNavigateToCashPage(OrdersPaymentInfo ordersPaymentInfo, decimal initialSum, IPaymentType initialPaymentType, bool checkCanAuthPaymentPermissionAtEnter, bool allowGoBack, ILockedObjectsToken token, DeliveryAdditionalPaymentData deliveryAdditionalPaymentInfo = null, OrganizationDetailsInfo organizationDetailsInfo = null, IReadOnlyDictionary<Guid, OrganizationDetailsInfo> detailedOrganizationDetailsInfo = null) {
			if (ordersPaymentInfo == null) {
				throw new ArgumentNullException("ordersPaymentInfo");
			}
			if (token == null) {
				throw new ArgumentNullException("token");
			}
			// A null result from the permission dialog counts as refusal.
			if (checkCanAuthPaymentPermissionAtEnter && MessageBox.ShowCheckPermission(Permission.CAN_AUTH_PAYMENT) == null) {
				return false;
			}
			using (Profiler.Start("Navigation.CashPageView", checkRetailMode: false)) {
				// A problem payment order on any of the involved registers takes priority, but
				// only if it is not one of the orders being paid. If navigating to it fails, the
				// flow continues to the prepay check and then the payment screen.
				IBaseOrderEntity problemPaymentOrder = Services.Orders.GetFirstOpenedProblemPaymentOrder(ordersPaymentInfo.CashRegisters.Select(cr => cr.Id), ordersPaymentInfo.Orders);
				if (problemPaymentOrder != null &&
				    !ordersPaymentInfo.Orders.Contains(problemPaymentOrder) &&
				    Controllers.GetOrderOperations().TryNavigateToProblemPaymentOrder(problemPaymentOrder, token, deliveryAdditionalPaymentInfo, organizationDetailsInfo, detailedOrganizationDetailsInfo)
				   ) {
					return true;
				}
				var problemPrepayOrder = Services.Orders.GetFirstOpenedProblemPrepayOrder(ordersPaymentInfo.CashRegisters.Select(cr => cr.Id), ordersPaymentInfo.Orders);
				// A problem prepay order is opened only if it may be edited despite its
				// fiscalization error. Its register is looked up by the id recorded when prepay
				// failed.
				if (problemPrepayOrder != null && !ordersPaymentInfo.Orders.Contains(problemPrepayOrder)) {
					if (Services.Orders.CanEditOrderWithFiscalizationError(problemPrepayOrder)) {
						var prepayCashRegister = Services.ServerEntities.TryGet<CashRegister>(problemPrepayOrder.CashRegisterIdPrepayFailed);
						if (Controllers.GetOrderOperations().TryNavigateToProblemPrepayOrder(problemPrepayOrder, prepayCashRegister, token)) return true;
					}
				}

				// The payment state carries the combined lock token. Going back is disabled only
				// after a successful navigation and only when allowGoBack is false.
				var initialState = new PaymentScreenState(ordersPaymentInfo, initialSum, initialPaymentType, token, deliveryAdditionalPaymentInfo, organizationDetailsInfo, detailedOrganizationDetailsInfo);
				var navigated = Navigate(initialState);
				if (navigated && !allowGoBack) {
					DisableGoBack();
				}
				return navigated;
			}
		}

		/// <summary>
		/// The token overload always keeps the current state in history.
		/// </summary>
		public void NavigateToOrderEdit(Guid orderId, bool selectOrderMode, ILockedObjectsToken token) {
			NavigateToOrderEdit(orderId, selectOrderMode, true, token);
		}

		public void NavigateToOrderEdit(Guid orderId, bool selectOrderMode, bool keepCurrentStateInHistory = true) {
			var state = new OrderEditState(orderId, selectOrderMode);
			Navigate(state, keepCurrentStateInHistory);
		}

		/// <summary>
		/// The navigation is wrapped in a telemetry activity.
		/// </summary>
		private void NavigateToOrderEdit(Guid orderId, bool selectOrderMode, bool keepCurrentStateInHistory, ILockedObjectsToken token, bool fastCancel = false, OrderCancelInfo orderCancelInfo = null) {
			using (BrarovoActivity.TryStartActivity("NavigateToOrderEdit", true)) {
				var state = new OrderEditState(orderId, selectOrderMode, token, fastCancel, orderCancelInfo);
				Navigate(state, keepCurrentStateInHistory);
			}
		}

		public void NavigateToBarcodeEditor() {
			Navigate(new BarcodeEditState());
		}

		public void NavigateToOrderEditFastFood(IOpenedOrderInfoModel order) {
			// The model overload turns on customer display interaction, passes an empty lock token
			// and keeps history.
			NavigateToOrderEditFastFood(order, true, LockedObjectsTokenExtensions.Empty);
		}

		private bool NavigateToOrderEditFastFood(IOpenedOrderInfoModel order, bool interactWithCustomerDisplay, ILockedObjectsToken token) {
			return NavigateToOrderEditFastFood(order.Id, interactWithCustomerDisplay, token, true);
		}

		public bool NavigateToOrderEditFastFood(bool keepCurrentStateInHistory) {
			// Opens the selected order, else the first opened fast-food order; without one the screen is not entered.
			var order = ModelFactory.AllOrders.SelectedOrderInfo
				?? ModelFactory.AllOrders.CurrentOpenedOrders.FirstOrDefault(orderInfo => orderInfo.FastFoodOpenedOrdersFilter());
			return order != null && NavigateToOrderEditFastFood(order.Id, true, LockedObjectsTokenExtensions.Empty, keepCurrentStateInHistory);
		}

		public bool NavigateToOrderEditFastFood(Guid orderId, ILockedObjectsToken token, bool keepCurrentStateInHistory = true) {
			return NavigateToOrderEditFastFood(orderId, true, token, keepCurrentStateInHistory);
		}

		private bool NavigateToOrderEditFastFood(Guid orderId, bool interactWithCustomerDisplay, ILockedObjectsToken token, bool keepCurrentStateInHistory = true, bool fastCancel = false, OrderCancelInfo orderCancelInfo = null) {
			var state = new OrderEditFastFoodState(orderId, interactWithCustomerDisplay, token, fastCancel, orderCancelInfo);
			return Navigate(state, keepCurrentStateInHistory);
		}
		
		public void ShowNewDocumentPopup() {
			ShowPopup(new NewDocumentCreationState());
		}

		public void ShowNewDocumentPopupFromShelfManager(IProduct product, decimal amount) {
			// The shelf-manager entry opens the creation popup preset to a write-off of the given
			// product and amount.
			ShowPopup(new NewDocumentCreationState(DocumentType.WriteOff, product, amount));
		}

		public void NavigateToDocumentEdit(IDocumentModel documentModel, bool checkPermission, ILockedObjectsToken token) {
			// A null document is rejected before a state is built.
			if (documentModel == null) {
				throw new ArgumentNullException("documentModel");
			}
			var state = new DocumentEditState(documentModel, checkPermission, token);
			Navigate(state);
		}

		public void NavigateToProcessedDocument(IDocumentEntity document) {
			var state = new ProcessedDocumentState(document);
			Navigate(state);
		}

		public void NavigateToUserPersonalPage(bool mustLogoutOnBack) {
			NavigateToUserPersonalPage(CurrentUser, mustLogoutOnBack);
		}

		public void NavigateToUserPersonalPage(IUser user, bool mustLogoutOnBack) {
			var state = new UserPersonalPageState(user, mustLogoutOnBack);
			Navigate(state);
		}
		
		public void ShowMessagesPopup() {
			// The flag is set before ShowPopup and cleared after it returns, so a call made while
			// ShowPopup is still running returns without opening a second messages popup.
			if (isMessagesPopupOpen) return;
			isMessagesPopupOpen = true;
			ShowPopup(new MessagesState());
			isMessagesPopupOpen = false;
		}

		public Maybe<TOption> ShowChangePopup<TOption>(string currentCurrencySum, string additionalCurrenciesSum, IReadOnlyCollection<(TOption, string)> options) {
			// A re-entrant call returns an empty result at once. The Disposable clears the flag
			// when the using block exits, even if the popup throws.
			if (isChangePopupOpen) return Maybe<TOption>.Empty;
			isChangePopupOpen = true;
			using (Disposable.Create(() => isChangePopupOpen = false))
			using (var chooserModel = options != null ? ModelFactory.GetChooser(options, x => x.Item2, 3) : null) {
				var result = ShowPopupWithResult(new ChangeState<(TOption TenderType, string Text)>(currentCurrencySum, additionalCurrenciesSum, chooserModel));
				// Only the option part of the chosen pair is returned; its text is dropped.
				return result.Select(x => x.Item1);
			}
		}

		public void NavigateToAttendancesViewPage() {
			Navigate(new AttendancesViewState());
		}

		public void NavigateToSubstitutionCardWizard() {
			Navigate(new SubstitutionCardState());
		}
		
		public void NavigateToAttendancesEdit(IEmployeeModel employee) {
			Navigate(new AttendancesEditState(employee));
		}

		public void ShowAttendancesEditPopup(IOperationalDayWizardModel wizardModel, IEmployeeModel employee) {
			ShowPopup(new OperationalDayWizardAttendancesEditState(wizardModel, employee));
		}
		
		public void ShowFrontStatusPopup() {
			// The same re-entry guard as the messages popup: the flag blocks a nested call while
			// ShowPopup runs.
			if (isFrontStatusPopupOpen) return;
			isFrontStatusPopupOpen = true;
			ShowPopup(new FrontStatusState());
			isFrontStatusPopupOpen = false;
		}

		public void NavigateToClosedOrderDetails(
			IClosedOrderBaseModel closedOrder, 
			bool initiallyCheckPermission,
			bool keepCurrentStateInHistory,
			IReadOnlyObservableCollection<IClosedOrderBaseModel> filteredOrdersNavigation = null) {

			// When filteredOrdersNavigation is passed, it goes to the details state with the
			// closed order.
			var state = new ClosedOrderDetailsState(closedOrder, initiallyCheckPermission, filteredOrdersNavigation);
			Navigate(state, keepCurrentStateInHistory);
		}

		public void ShowPreliminaryOrderPopup(IPreliminaryOrder preliminaryOrder) {
			ShowPopup(new PreliminaryOrderPopupState(preliminaryOrder));
		}

		public void ShowPreliminaryOrderPopup(IPreliminaryOrder preliminaryOrder, IOrderModel targetOrder,
			ILockedObjectsToken token) {
			ShowPopup(new PreliminaryOrderPopupState(preliminaryOrder, targetOrder, token));
		}

		public int? ShowVoucherCountPopup(int defaultCount) {
			// The popup's nullable count is returned as is; defaultCount only seeds the state.
			var state = new VoucherPaymentScreenState(defaultCount);
			return ShowPopupWithResult(state);
		}
		
		public AuthorizationData ShowBraratroCard51AuthPopup() {
			var state = new BraratroCard51AuthState();
			return ShowPopupWithResult(state);
		}

		public string ShowBraratroCard5CertificateAuthPopup() {
			var state = new BraratroCardCertificateAuthState();
			return ShowPopupWithResult(state);
		}

		public AuthorizationData ShowBraratroCard51AuthByPhotoPopup(bool createGuestIfNotFound) {
			var state = new BraratroCard51AuthByPhotoState(createGuestIfNotFound);
			return ShowPopupWithResult(state);
		}

		public void ShowBraratroCard51UserWalletsInfo(UserWalletsInfo userWalletsInfo) {
			// A null wallet info throws before any popup state is created.
			if (userWalletsInfo == null) {
				throw new ArgumentNullException(nameof(userWalletsInfo));
			}

			ShowPopup(new BraratroCard51UserWalletsInfoState(userWalletsInfo));
		}
	}
}
