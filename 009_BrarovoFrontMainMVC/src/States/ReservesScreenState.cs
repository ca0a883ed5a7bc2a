/*
 * Reserves list screen that keeps its date range across visits. Both dates start at today, Exit
 * saves the controller's range, and AfterEnter loads data for the saved range. Entry from another
 * reserves screen is refused.
 */
using System;
using System.Collections.Generic;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Reserves;
using Brarovo.Front.Controllers.Interfaces;
using Brarovo.Front.Controllers.Interfaces.Delivery;
using Brarovo.Front.Controllers.Interfaces.VoIP;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
	internal sealed class ReservesScreenState : ScreenState, IPbxAllowedScreenState, ILicensableState, ITapiAllowedScreenState
	{
	    public IEnumerable<int> LicenseModuleIds { get { yield return 101; yield return 100; } }

		private ISelectedDateReservesModel model;
		private IReservesScreenController controller;
		private DateTime dateFrom;
		private DateTime dateTo;

		protected override bool BeforeEnterOverride(IScreenState oldState, bool navigatingBackward)
		{
			return !(oldState is ReservesScreenState);
		}

		public ReservesScreenState() : base(null)
		{
			dateFrom = dateTo = DateTime.Today;
		}

		public override void Enter()
		{
			// The model comes from a factory property and, unlike the controller, is not handed to
			// AddDisposable here. Its search filter is cleared on each entry.
			model = ViewState.ModelFactory.SelectedDateReserves;
			model.FilterSearchString = string.Empty;
			controller = ViewState.ControllerFactory.GetReservesScreen(model);
			AddDisposable(controller);

			ExternalUiOperations = AddDisposable(ControllerFactory.GetExternalUiOperations());

			View = ViewFactory.GetView<ReservesScreenView>(model);
		}

		public override void AfterEnter()
		{
			base.AfterEnter();
			controller.InitialLoadData(dateFrom, dateTo);
		}

		public override void Exit(IScreenState screenState)
		{
			// The dates are read before base.Exit runs, so the next AfterEnter reloads the same
			// range.
			dateFrom = controller.DateFrom;
			dateTo = controller.DateTo;
			base.Exit(screenState);
		}

		public override void NotifyScreenChanged()
		{
			Services.ApiExtensions.Notifications.NotifyOnReservesScreenChanged();
		}
	}
}
