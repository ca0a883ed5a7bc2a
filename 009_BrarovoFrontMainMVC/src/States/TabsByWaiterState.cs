/*
 * Orders screen grouped by waiter, built on the shared orders base class with its own license
 * module. While the screen is active, a flag on the shared all-waiters model is true. It is set
 * after the base AfterEnter and cleared after the base Exit.
 */
using System.Collections.Generic;
using Brarovo.Front.Controllers.Interfaces;
using Brarovo.Front.Controllers.Interfaces.VoIP;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
	internal sealed class TabsByWaiterState : OrdersViewStateBase<OrdersByWaiterView>, IPbxAllowedScreenState, ITapiAllowedScreenState
	{
		/// <summary>
		/// Replaces the base list with a single module id, which ScreenState.BeforeEnter uses to
		/// obtain the license connection.
		/// </summary>
		public override IEnumerable<int> LicenseModuleIds
		{
			get
			{
				yield return 100;

			}
		}

		public override void AfterEnter()
		{
			base.AfterEnter();

			ViewState.ModelFactory.AllWaiters.IsTabsByWaiterActive = true;
		}

		public override void Exit(IScreenState screenState)
		{
			base.Exit(screenState);

			ViewState.ModelFactory.AllWaiters.IsTabsByWaiterActive = false;
		}

		public override void NotifyScreenChanged()
		{
			ViewState.Services.ApiExtensions.Notifications.NotifyOnTabsByWaiterScreenChanged();
		}
	}
}
