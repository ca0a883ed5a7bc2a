/*
 * Drives the fast-food order edit screen for one open order. BeforeEnterOverride checks the order
 * permission, loads the order and rejects missing, closed or, under the BrarovoClient routine,
 * table-service orders, and throws for delivery orders; it then locks the order. Enter builds the
 * model, controllers and view and updates the customer display. AfterEnter runs a one-time fast
 * cancel if one was requested. Exit prints and resets discounts unless the order is paid, then
 * clears the selection and the display.
 */
using System;
using System.Collections.Generic;
using Brarovo.CashServer.Services;
using Brarovo.CashServer.Services.Core;
using Brarovo.CashServer.Services.Data;
using Brarovo.CashServer.Services.Data.Deliveries;
using Brarovo.CashServer.Services.Data.LockInfo;
using Brarovo.CashServer.Services.Data.Orders;
using Brarovo.CashServer.Services.EntityBuilders.Orders;
using Brarovo.CashServer.Services.Extensions;
using Brarovo.Front.Common.Ui;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Orders;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Controllers.Interfaces;
using Brarovo.Front.Controllers.Interfaces.VoIP;
using Brarovo.Front.Views;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Data;

namespace Brarovo.Front.Main.MVC.States
{
	internal sealed class OrderEditFastFoodState : ScreenState, IOrderEditState, IPbxAllowedScreenState, ILicensableState
	{
		private readonly Guid orderId;

		private IOrderModel order;
		/// <summary>
		/// Set back to true on Exit, so any later entry updates the customer display.
		/// </summary>
		private bool interactWithCustomerDisplay;

		/// <summary>
		/// Cleared after its first use in AfterEnter, so the fast cancel runs at most once per
		/// state instance.
		/// </summary>
		private bool fastCancel;
		private readonly OrderCancelInfo orderCancelInfo;

		IOrderEditController OrderEditController { get; set; }

		public OrderEditFastFoodState(Guid orderId, bool interactWithCustomerDisplay, ILockedObjectsToken token, bool fastCancel = false, OrderCancelInfo orderCancelInfo = null) : base(token)
		{
			this.orderId = orderId;
			this.interactWithCustomerDisplay = interactWithCustomerDisplay;
			this.fastCancel = fastCancel;
			this.orderCancelInfo = orderCancelInfo;
		}

		#region ILicensableState
		public IEnumerable<int> LicenseModuleIds
		{
			get
			{
				yield return 100;
			}
		}
		#endregion

		protected override bool BeforeEnterOverride(IScreenState oldState, bool navigatingBackward)
		{
			if (!ViewState.ModelFactory.ActiveSession.CurrentUser.Allowed(Permission.CAN_HAVE_ORDERS))
				return false;

			var orderEntity = ViewState.Services.FrontEntities.TryGet<IBaseOrderEntity>(orderId);
			
			if (orderEntity is IDeliveryOrder)
			{
				// A delivery order is treated as a caller error: it throws instead of cancelling
				// navigation. A null entity passes this check and is rejected below.
				throw new InvalidOperationException($"Can't access delivery order #{orderEntity.Number} ({orderEntity.Id}) as common FastFood order.");
			}

			// A missing entity or an order that is not in an open status cancels entry.
			if (orderEntity == null || !orderEntity.Status.IsOpenStatus())
				return false; 
			
			if (ViewState.ModelFactory.GroupSettings.Routine == CashServerRoutine.BrarovoClient &&
				orderEntity.IsTableServiceOrder())
			{
			    return false;
			}

			order = AddDisposable(ViewState.ModelFactory.AllOrders.GetOrderDisposable(orderEntity));

			// The second argument is true only when navigating forward. A failed lock cancels
			// entry; a successful holder is kept until the state ends.
			var lockHolder = order.GetLock(LockedObjectsToken, !navigatingBackward);
			if (!lockHolder.IsSuccessLock)
				return false;
			AddLockHolder(lockHolder);
			
		    // A non-null token is held for the state's lifetime; null means there is nothing to
		    // hold.
		    var lockToken = ViewState.Services.BraratroCard51.CheckLicenseConnectionOrGetNew();
		    if (lockToken != null)
		        AddDisposable(lockToken);

            return true;
		}

		public override void Enter()
		{
			ViewState.ModelFactory.AllOrders.SelectedOrderInfo = ViewState.ModelFactory.AllOrders.TryGetOpenedOrderInfoById(order.Id);

			var custDisp = ViewState.Services.LocalDevices.CustomerDisplay;

			if (interactWithCustomerDisplay)
			{
				// A positive total is shown; a zero or negative total clears the display text.
				var total = order.TotalSum;
				if (total > 0)
					custDisp.ShowTotalSum(total);
				else
					custDisp.ClearText();
			}

			var model = AddDisposable(ViewState.ModelFactory.GetOrderEditFastFoodView(order));

			// Kept in a property because Exit and AfterEnter call into it later.
			OrderEditController = ViewState.ControllerFactory.GetOrderEdit(model.Menu, model.Order, model.ProductSearch, LockedObjectsToken, InputEvents);
			AddDisposable(OrderEditController);
			AddDisposable(ViewState.ControllerFactory.GetFastFoodOrdersNavigation());
			AddDisposable(ViewState.ControllerFactory.GetDynamicRegion(model.Menu.DynamicRegion));
			AddDisposable(ViewState.ControllerFactory.GetFastMenu(model.Menu.FastMenu));
			AddDisposable(ViewState.ControllerFactory.GetProductSearch(model.ProductSearch, InputEvents));
			RegisterKeyboardController(ViewState.ControllerFactory.GetTablesNavigation());

			order.SetMode(OrderEditMode.Manual);
			// Refreshes the order model from the current front entity after switching it to manual
			// mode.
			order.Update(ViewState.Services.FrontEntities.Get<IBaseOrderEntity>(order.Id));

            // The discount cache is updated only when BraratroCard51 is available.
            if (ViewState.Services.BraratroCard51.IsAvailable)
                ViewState.Services.BraratroCard51DiscountsCaching.UpdateOrderSilent(order.Builder.ToBaseOrder());

            View = GetView(model);
		}

		private View GetView(IOrderEditFastFoodViewModel model)
		{
			var view = ViewState.ViewFactory.GetView<OrderEditFastFoodView>(model);
			view.TopBarExpanded = false;

			return view;
		}

		public override void Exit(IScreenState screenState)
		{
			var ord = order.Builder;
			// A paid order, or a null builder, skips the printing and the discount reset.
			if (ord != null && ord.Status != OrderStatus.Paid)
			{
				// When moving to the payment screen, service printing and delayed items are
				// skipped, but the discount reset below still runs.
				if (!(screenState is PaymentScreenState))
				{
					// Timer updates and external edits stay suspended only while printing, and
					// resume when the using blocks end.
					using (OrderEditController.SuspendUpdatesByTimer())
					using (OrderEditController.SuspendExternalOrderEdit())
					{
						if (!order.IgnoreServicePrintOnOrderExit)
						{
							// The second argument is true when the next screen is
							// ReserveEditState.
							ViewState.ControllerFactory.GetOrderOperations().ServicePrintOnOrderExit(ord, screenState is ReserveEditState, LockedObjectsToken);
						}

						ViewState.Services.Orders.PrintDelayedItems(ord, LockedObjectsToken);
					}
				}

				ViewState.ControllerFactory.GetOrderOperations().ResetAllCustomersDiscountsAndPriceCategoriesIfRequired(ord, false, LockedObjectsToken);
			}

			// Price list overrides are cleared on every exit, whether or not the order is paid.
			order.SelectedPriceListDocumentBySchedule = null;
			order.UseBasePriceListDocument = false;

			ViewState.Services.LocalDevices.CustomerDisplay.ClearText();
			interactWithCustomerDisplay = true;

			ViewState.ModelFactory.AllOrders.SelectedOrderInfo = null;
			base.Exit(screenState);
		}


		public override void NotifyScreenChanged() {
			ViewState.Services.ApiExtensions.Notifications.NotifyOnOrderEditScreenChanged( ViewState.Services.FrontEntities.Get<ICommonOrderEntity>(order.Id));
		}

		public override void AfterEnter()
		{
			base.AfterEnter();

			if (fastCancel)
			{
				fastCancel = false;
				OrderEditController.FastCancelOpenedOrder(orderCancelInfo);
			}
		}
	}
}
