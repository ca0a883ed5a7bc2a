/*
 * Main screen showing orders by hall section. Before entry the base class requires a connection
 * for the license modules listed here. Entry itself is never refused. Enter refreshes nearest
 * reserves, then attaches controllers for orders, table keyboard navigation, optional entry-card
 * order search and external UI operations, and shows the orders-by-section view.
 */
using System.Collections.Generic;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Sections;
using Brarovo.Front.Controllers.Interfaces;
using Brarovo.Front.Controllers.Interfaces.VoIP;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
	internal sealed class SectionSchemaState : ScreenState, IPbxAllowedScreenState, ILicensableState, ITapiAllowedScreenState
	{
		/// <summary>
		/// ScreenState.BeforeEnter reads these ids to request the license connection, and entry
		/// fails if none is obtained.
		/// </summary>
		public IEnumerable<int> LicenseModuleIds
		{
			get
			{
				yield return 101;
				yield return 100;
			}
		}

		protected override bool BeforeEnterOverride(IScreenState oldState, bool navigatingBackward)
		{
			return true;
		}

		public override void Enter()
		{
			ISectionSchemaModel model = ViewState.ModelFactory.SectionSchema;
			model.UpdateNearestReserves();

			AddDisposable(ViewState.ControllerFactory.GetOrdersBySection());
			RegisterKeyboardController(ViewState.ControllerFactory.GetTablesNavigation());
			// The card-bound order search is attached only when entry cards are enabled in the
			// group settings.
			if(ViewState.ModelFactory.GroupSettings.EntryCardEnabled)
			{
				AddDisposable(ViewState.ControllerFactory.GetCommonCardBoundOrderSearch(InputEvents));
			}

			// Stored in the inherited ExternalUiOperations property and also registered for
			// disposal, so it is released when the screen exits.
			ExternalUiOperations = AddDisposable(ViewState.ControllerFactory.GetExternalUiOperations());

			View = ViewState.ViewFactory.GetView<OrdersBySectionView>(model);
		}

		public override void NotifyScreenChanged()
		{
			ViewState.Services.ApiExtensions.Notifications.NotifyOnSectionSchemaScreenChanged();
		}
	}
}
