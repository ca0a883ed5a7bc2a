/*
 * Shows a popup for selecting an open order from the given model. The model argument is required.
 * The controller is tied to the popup and disposed together with the state.
 */
using System;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.ClientCardBinding;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
	internal sealed class OpenOrderSelectState : PopupState
	{
		private readonly IOpenOrderSelectModel openOrderSelectModel;

		public OpenOrderSelectState(IOpenOrderSelectModel openOrderSelectModel)
		{
			this.openOrderSelectModel = openOrderSelectModel;
			if (openOrderSelectModel == null)
				throw new ArgumentNullException("openOrderSelectModel");
		}

		public override View Enter(IPopup popup)
		{
			AddDisposable(ViewState.ControllerFactory.GetOpenOrderSelect(openOrderSelectModel, popup));
			return ViewState.GetView<OpenOrderSelectView>(openOrderSelectModel);
		}
	}
}
