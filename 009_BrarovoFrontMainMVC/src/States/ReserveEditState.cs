/*
 * Screen for editing one reserve and its guest. BeforeEnterOverride refreshes the entities, locks
 * the reserve and its order, and builds the model. Enter and AfterEnter then build the view and
 * controllers from that model and initialize the reserve controller, so Enter depends on a
 * successful BeforeEnterOverride. Entering and leaving are traced to the log.
 */
using System;
using System.Collections.Generic;
using Brarovo.CashServer.Services.Data;
using Brarovo.CashServer.Services.Data.LockInfo;
using Brarovo.CashServer.Services.Data.Orders;
using Brarovo.Framework.Common;
using Brarovo.Framework.Common.Log;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Extensions;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Reserves;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Tables;
using Brarovo.Front.Controllers.Interfaces;
using Brarovo.Front.Controllers.Interfaces.VoIP;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
	internal sealed class ReserveEditState : ScreenState, IPbxAllowedScreenState, ILicensableState
	{
		private IReserveEntity reserve;
		private ICustomerEntity customer;
	    private IReserveModel model;
		private IReserveEditController controller;

		/// <summary>
		/// The token goes to the base and is later used both for locking and by the reserve
		/// controller.
		/// </summary>
		public ReserveEditState(IReserveEntity reserve, ICustomerEntity customer, ILockedObjectsToken token) : base(token)
		{
			if (reserve == null)
			{
				throw new ArgumentNullException("reserve");
			}
			if (customer == null)
			{
				throw new ArgumentNullException("customer");
			}
			if (token == null)
			{
				throw new ArgumentNullException("token");
			}

			this.reserve = reserve;
			this.customer = customer;
		}

        public IEnumerable<int> LicenseModuleIds { get { yield return 101; yield return 100; } }

        public override void Enter()
		{
			View = ViewFactory.GetView<ReserveEditView>(model);
			AddDisposable(ControllerFactory.GetCustomerHostEdit(model));
			AddDisposable(controller = ControllerFactory.GetReserveEdit(model, LockedObjectsToken));
		}

		public override void AfterEnter()
		{
			base.AfterEnter();
			controller.Init();
		}

		/// <summary>
		/// Re-entering from a state for an equal reserve is refused, before any lookup or lock.
		/// </summary>
		protected override bool BeforeEnterOverride(IScreenState oldState, bool navigatingBackward)
		{
			var reserveEditState = oldState as ReserveEditState;
			if (reserveEditState != null && Equals(reserve, reserveEditState.reserve))
			{
				return false;
			}

			// A fresh copy looked up by Id is preferred; if the lookup finds nothing, the
			// constructor's instance is kept. The customer below is handled the same way.
			reserve = Services.FrontEntities.TryGet<IReserveEntity>(reserve.Id) ?? reserve;
			var localObjectsOfInterest = new List<ILockable> { reserve };
			IBaseOrderEntity order = null;
			// An empty OrderId means no linked order. An order id that is not found locally is
			// left out of the lock.
			if (reserve.OrderId != Guid.Empty)
			{
				order = Services.FrontEntities.TryGet<IBaseOrderEntity>(reserve.OrderId);
				if (order != null)
				{
					localObjectsOfInterest.Add(order);
				}
			}

			var lockHolder = Services.Locks.GetLock(LockedObjectsToken, !navigatingBackward, localObjectsOfInterest.ToArray());
			// If the lock fails, entry is refused and the model is never created.
			if (!lockHolder.IsSuccessLock)
			{
				return false;
			}
			AddLockHolder(lockHolder);

			customer = Services.CommonEntities.TryGet<ICustomerEntity>(reserve.CustomerId) ?? customer;
		    model = AddDisposable(ModelFactory.CreateReserve(reserve, customer));
            // The log line reads the model, so it must come after the model is created.
            Log.Trace("Opening Reserve Edit Screen. " + GetLogLine(order));
		    return true;
		}

	    private string GetLogLine(IBaseOrder order)
	    {
	        var orderStr = order != null ? $"#{order.Number} ({order.Id})" : "<none>";
	        return $"Reserve #{reserve.Number} ({reserve.Id}) " +
	               $"New reserve: {model.IsNew}, Banquet: {model.BaseReserve.IsBanquet}, Status: {model.Status}. " +
	               $"Order: {orderStr}. " +
	               $"Guest: {model.Customer.Id}, New guest: {model.Customer.IsNew}. " +
	               $"Tables: {model.Tables.ToDebugStringSafe()}.";
	    }

		public override void NotifyScreenChanged()
		{
			Services.ApiExtensions.Notifications.NotifyOnReserveEditScreenChanged(reserve, customer);
		}

		public override void Exit(IScreenState screenState)
		{
			base.Exit(screenState);
		    // The order is looked up again from the model's reserve order id, not reused from
		    // entry.
		    Log.Trace("Closing Reserve Edit Screen. " + GetLogLine(model.BaseReserve.OrderId != Guid.Empty ? Services.FrontEntities.TryGet<IBaseOrderEntity>(model.BaseReserve.OrderId) : null));
        }
	}
}
