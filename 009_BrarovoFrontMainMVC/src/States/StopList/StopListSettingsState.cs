/*
 * Opens the stop-list settings popup: it creates the settings model and its controller, registers
 * both for disposal with the state, and returns a StopListSettingsView bound to that model.
 */
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States.StopList
{
    class StopListSettingsState : PopupState
    {
        private IStopListSettingsModel model;
        
        public override View Enter(IPopup popup)
        {
            model = AddDisposable(ModelFactory.GetStopListSettings());

            AddDisposable(ControllerFactory.GetStopListSettingsController(model, popup));

            return ViewFactory.GetView<StopListSettingsView>(model);
        }
    }
}
