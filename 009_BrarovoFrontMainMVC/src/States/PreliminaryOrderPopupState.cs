/*
 * Shows the details of a preliminary order in a popup. The one-argument constructor leaves the
 * target order and lock token null. Enter picks the controller overload by whether a target order
 * was given, and hands both the details model and the controller to AddDisposable.
 */
using System;
using Brarovo.CashServer.Services.Data.LockInfo;
using Brarovo.CashServer.Services.Data.PreliminaryOrders;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.PreliminaryOrders;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
	internal sealed class PreliminaryOrderPopupState : PopupState
	{
		private readonly IPreliminaryOrder preliminaryOrder;
		private readonly IOrderModel targetOrder;
		private readonly ILockedObjectsToken token;

		public PreliminaryOrderPopupState(IPreliminaryOrder preliminaryOrder)
		{
			if (preliminaryOrder == null)
			{
				throw new ArgumentNullException("preliminaryOrder");
			}
			// A deleted preliminary order is rejected up front, so Enter never builds a details
			// model for one.
			if (preliminaryOrder.Deleted)
			{
				throw new ArgumentException("Preliminary order must be nondeleted.", "preliminaryOrder");
			}
			this.preliminaryOrder = preliminaryOrder;
		}

		/// <summary>
		/// The chained constructor runs first, so the null and deleted checks on the preliminary
		/// order apply here too. A target order also requires a lock token, and both are passed
		/// unchanged to the controller.
		/// </summary>
		public PreliminaryOrderPopupState(IPreliminaryOrder preliminaryOrder, IOrderModel targetOrder, ILockedObjectsToken token) : this(preliminaryOrder)
		{
			if (targetOrder == null)
			{
				throw new ArgumentNullException("targetOrder");
			}
			if (token == null)
			{
				throw new ArgumentNullException("token");
			}
			this.targetOrder = targetOrder;
			this.token = token;
		}

		public override View Enter(IPopup popup)
		{
			var model = AddDisposable(ModelFactory.GetPreliminaryOrderDetails(preliminaryOrder));
			IDisposable controller;
			if (targetOrder == null)
			{
				controller = ControllerFactory.GetPreliminaryOrderPopup(model, popup);
			}
			else
			{
				controller = ControllerFactory.GetPreliminaryOrderPopup(model, targetOrder, token, popup);
			}
			AddDisposable(controller);
			return GetView<PreliminaryOrderPopupView>(model);
		}
	}
}
