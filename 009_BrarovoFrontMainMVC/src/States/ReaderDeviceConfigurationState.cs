/*
 * Popup state for configuring card reader devices. Enter builds the configuration model, attaches
 * a controller bound to it and the popup, and returns the view. It produces no typed result.
 */
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
    public sealed class ReaderDeviceConfigurationState : PopupState
    {
        public override View Enter(IPopup popup)
        {
            var state = AddDisposable(ViewState.ModelFactory.GetCardReaderConfiguration());
            AddDisposable(ViewState.ControllerFactory.GetReaderDeviceConfiguration(state, popup));

            return ViewState.GetView<ReaderDeviceConfigurationView>(state);
        }
    }
}
