/*
 * Popup for choosing a price list document. The result pairs the chosen document with a user, or
 * is null when the popup closes with anything that is not an IUser.
 */
using Brarovo.CashServer.Services.Data;
using Brarovo.CashServer.Services.Data.PriceList;
using Brarovo.Framework.Common;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Buttons;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
	internal sealed class PriceListDocumentChooserState : PopupState<Pair<IBasePriceListDocument, IUser>?>
	{
		private readonly IChooserModel<IBasePriceListDocument> model;

		public PriceListDocumentChooserState(IChooserModel<IBasePriceListDocument> model)
		{
			this.model = model;
		}

		public override View Enter(IPopup popup)
		{
			AddDisposable(ControllerFactory.GetPriceListDocumentChooser(model, popup));
			return GetView<PriceListDocumentChooserView>(model);
		}

		protected override Pair<IBasePriceListDocument, IUser>? ConvertResult(object result)
		{
			var user = result as IUser;
			if (user == null)
			{
				return null;
			}
			// The document is read from the model's SelectedItem at exit time; only the user
			// arrives in the result.
			return new Pair<IBasePriceListDocument, IUser>(model.SelectedItem.Object, user);
		}
	}
}
