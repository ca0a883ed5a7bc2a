/*
 * Popup for editing the stop-list amount of a single product. The model is built from the required
 * product. The controller receives only the popup, and both are disposed with the state.
 */
using System;
using Brarovo.CashServer.Services.Data;
using Brarovo.Common.Ui.Mvvm;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
	internal sealed class StopListProductAmountEditState : PopupState
	{
		private readonly IProduct product;

		public StopListProductAmountEditState(IProduct product)
		{
			if(product == null)
			{
				throw new ArgumentNullException(nameof(product));
			}

			this.product = product;
		}

		public override View Enter(IPopup popup)
		{
			IStopListProductAmountEditModel model = AddDisposable(ViewState.ModelFactory.GetStopListProductAmountEdit(product));

			// Unlike the other popups here, the controller is not handed the model, only the
			// popup.
			AddDisposable(ViewState.ControllerFactory.GetStopListProductAmountEdit(popup));

			return ViewState.GetView<StopListProductAmountEditView>(model);
		}
	}
}
