/*
 * Screen for returning products, either freely or from an already closed order. Entry is refused
 * with a warning while the cafe session for the cash register is closed. Otherwise Enter builds a
 * state keeper that holds the return model, attaches a controller to it, and picks the view by
 * whether an order was given.
 */
using System;
using Brarovo.CashServer.Services.Data;
using Brarovo.Common.Ui.Mvvm;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Controllers.Core;
using Brarovo.Front.Main.MVC.ModelStateKeepers;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
	internal sealed class ReturnProductsState : ScreenState
	{
		private readonly ICashRegister cashRegister;
		/// <summary>
		/// May be null: a null order selects the free return view, and any other value selects the
		/// return-from-order view.
		/// </summary>
		internal readonly IClosedOrderBaseModel Order;
		private readonly bool isBuyChequeMode;

		public ReturnProductsState(ICashRegister cashRegister, IClosedOrderBaseModel order, bool isBuyChequeMode = false)
		{
			if (cashRegister == null)
			{
				throw new ArgumentNullException(nameof(cashRegister));
			}

			this.cashRegister = cashRegister;
			Order = order;
			this.isBuyChequeMode = isBuyChequeMode;
		}

		protected override bool BeforeEnterOverride(IScreenState oldState, bool navigatingBackward)
		{
			// Returning false here makes ScreenState.BeforeEnter release whatever it has already
			// registered, so the screen is never entered.
			if (!ViewState.Services.CafeSessions.IsCafeSessionOpen(cashRegister))
			{
				ViewState.MessageBox.ShowWarning(Localization.Resources.AdditionalOperationsLocalResources.CafeSessionIsClosed);
				return false;
			}

			return true;
		}

		public override void Enter()
		{
			// InputEvents is passed as a lambda, so the keeper reads the current value each time
			// instead of a copy taken at this moment.
			var modelKeeper = AddDisposable(new ReturnProductsModelStateKeeper(cashRegister, Order, isBuyChequeMode, () => InputEvents, LockedObjectsToken));

			AddDisposable(Controller.Controllers.GetModelStateKeeper(modelKeeper));

			// The cast to View gives both branches of the conditional a common type.
			View = Order == null ? (View)ViewState.ViewFactory.GetView<ReturnProductsView>(modelKeeper) : ViewState.ViewFactory.GetView<ReturnProductsFromOrderView>(modelKeeper);
		}
	}
}
