/*
 * Popup for editing server connection settings. It registers a keyboard controller for OK and
 * cancel, plus an edit controller that works on the settings model and the popup. The result is
 * just whether the dialog ended with OK, and the model itself carries the edited values.
 */
using System;
using Brarovo.Common.Ui.Mvvm;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Settings;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views.Settings;

namespace Brarovo.Front.Main.MVC.States
{
	internal sealed class ServerConnectionSettingsState : PopupState<bool>
	{
		private readonly IServerConnectionSettingsModel settingsModel;

		public ServerConnectionSettingsState(IServerConnectionSettingsModel settingsModel)
		{
			if(settingsModel == null)
			{
				throw new ArgumentNullException(nameof(settingsModel));
			}

			this.settingsModel = settingsModel;
		}

		public override View Enter(IPopup popup)
		{
			// Registered as the keyboard controller, so OK and cancel keys act on this popup while
			// it is open.
			RegisterKeyboardController(ViewState.ControllerFactory.GetPopupOkCancelKeyboard(popup));

			AddDisposable(ViewState.ControllerFactory.GetServerConnectionSettingsEdit(settingsModel, popup));

			return ViewState.GetView<ServerConnectionSettingsView>(settingsModel);
		}

		protected override bool ConvertResult(object result)
		{
			// True only for an OK result, and false for every other result, including null.
			return IsDialogResultOk(result);
		}
	}
}
