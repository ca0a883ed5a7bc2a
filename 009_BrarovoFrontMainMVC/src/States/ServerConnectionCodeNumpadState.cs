/*
 * Numeric-keypad popup for editing the server connection code stored on the settings model. Enter
 * seeds the keypad with the current code. ConvertResult returns the typed value on OK, and
 * otherwise returns the unchanged current code, so callers always get a usable code.
 */
using Brarovo.Common.Ui.Mvvm;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Settings;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.ValueInput;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
	internal sealed class ServerConnectionCodeNumpadState : PopupState<string>
	{
		private readonly IServerConnectionSettingsModel model;

		public ServerConnectionCodeNumpadState(IServerConnectionSettingsModel model)
		{
			this.model = model;
		}

		public override View Enter(IPopup popup)
		{
			// Seeding the keypad with the current code lets the user edit it instead of starting
			// from an empty field.
			model.PinpadNumpadState.SetValue(model.Code);
			return ViewState.GetView<ServerConnectionCodeNumpadView>(model);
		}

		protected override string ConvertResult(object result)
		{
			// StringValue is reached through IBaseValueInputModel, so the keypad state is cast to
			// that interface.
			return IsDialogResultOk(result) ? ((IBaseValueInputModel)model.PinpadNumpadState).StringValue : model.Code;
		}
	}
}
