/*
 * Popup for unbinding a cash drawer from a cafe session. All four constructor arguments are
 * required. Enter builds a recalculation model from the session, drawer holder, selected waiter
 * and waiter list, and a controller that works on the session, holder and popup. The result is the
 * boolean the popup closed with, or false otherwise.
 */
using System;
using System.Collections.Generic;
using Brarovo.CashServer.Services.Data;
using Brarovo.Common.Ui.Mvvm;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
	internal sealed class UnbindCashDrawerState : PopupState<bool>
	{
		private readonly ICafeSession cafeSession;
		private readonly ICashDrawerHolder cashDrawerHolder;
		private readonly IList<IUser> waiters;
		private readonly IUser selectedWaiter;

		/// <summary>
		/// Each argument is checked before any field is set, so a failed check leaves no partly
		/// built state.
		/// </summary>
		public UnbindCashDrawerState(ICafeSession cafeSession, ICashDrawerHolder cashDrawerHolder, IUser selectedWaiter, IList<IUser> waiters)
		{
			if(cafeSession == null)
			{
				throw new ArgumentNullException(nameof(cafeSession));
			}
			if(cashDrawerHolder == null)
			{
				throw new ArgumentNullException(nameof(cashDrawerHolder));
			}
			if(selectedWaiter == null)
			{
				throw new ArgumentNullException(nameof(selectedWaiter));
			}
			if(waiters == null)
			{
				throw new ArgumentNullException(nameof(waiters));
			}
			this.cafeSession = cafeSession;
			this.cashDrawerHolder = cashDrawerHolder;
			this.selectedWaiter = selectedWaiter;
			this.waiters = waiters;
		}

		public override View Enter(IPopup popup)
		{
			// The model and controller are built from different inputs: only the model receives
			// the waiters, and only the controller receives the popup.
			var model = AddDisposable(ViewState.ModelFactory.GetRecalculateCashDrawer(cafeSession, cashDrawerHolder, selectedWaiter, waiters));

			AddDisposable(ViewState.ControllerFactory.GetUnbindCashDrawer(cafeSession, cashDrawerHolder, popup));

			return ViewState.GetView<UnbindCashDrawerView>(model);
		}

		protected override bool ConvertResult(object result)
		{
			// A boxed true or false is returned as it is. Any other result, such as null or a
			// non-boolean value, becomes false.
			return result as bool? ?? false;
		}
	}
}
