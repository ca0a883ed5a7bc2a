/*
 * Popup for editing a reader device. Enter builds an edit model from the device, a controller over
 * that model and the popup, and the view. The result is true only for DialogResult.OK, and false
 * for any other value, including null.
 */
using Brarovo.Framework.Common.CardProcessor;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
	internal sealed class ReaderDeviceEditState : PopupState<bool>
	{
		private readonly ReaderDevice readerDevice;

		public ReaderDeviceEditState(ReaderDevice readerDevice)
		{
			this.readerDevice = readerDevice;
		}

		public override View Enter(IPopup popup)
		{
			var model = AddDisposable(ModelFactory.GetReaderDeviceEditModel(readerDevice));
			AddDisposable(ControllerFactory.GetReaderDeviceEdit(model, popup));
			return GetView<ReaderDeviceEditView>(model);
		}

		protected override bool ConvertResult(object result)
		{
			return IsDialogResultOk(result);
		}
	}
}
