/*
 * Popup for creating a new street with the given name in the configured default delivery city. On
 * OK it returns a new-street record copied from the model's name and city, and otherwise it
 * returns null.
 */
using Brarovo.CashServer.Services.Data;
using Brarovo.Common.Ui.Mvvm;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
	public sealed class StreetEditState : PopupState<CreateNewStreetModel>
	{
		private readonly string streetName;
		/// <summary>
		/// Set in Enter and read in ConvertResult, so a result is only meaningful after Enter has
		/// run.
		/// </summary>
		private IStreetModel model;

		public StreetEditState(string streetName)
		{
			this.streetName = streetName;
		}

		public override View Enter(IPopup popup)
		{
			// The city is resolved from server entities using the default city id in the delivery
			// settings.
			var defaultCity = ViewState.Services.ServerEntities.Get<ICity>(ViewState.Services.Config.DeliverySettings.DefaultCityId);
			model = AddDisposable(ViewState.ModelFactory.GetStreetModel(streetName, defaultCity, true));

			AddDisposable(ViewState.ControllerFactory.GetStreetEditController(model));

			return ViewState.GetView<StreetEditView>(model);
		}

		protected override CreateNewStreetModel ConvertResult(object result)
		{
			// The record is copied from the model, so edits made in the popup take effect even if
			// they differ from the initial name or city.
			return IsDialogResultOk(result)
				? new CreateNewStreetModel {Name = model.Name, City = model.City}
				: null;
		}
	}
}
