/*
 * Full screen for hardware setup. Enter creates the hardware list model, a setup controller bound
 * to it and the setup view over the same model, and registers model and controller for disposal.
 */
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
    internal sealed class HardwareSetupState : ScreenState
    {
        public HardwareSetupState() : base(null)
        {
        }

        /// <summary>
        /// Entry is never refused, whatever the previous state or the direction of navigation.
        /// </summary>
        protected override bool BeforeEnterOverride(IScreenState oldState, bool navigatingBackward)
        {
            return true; //okay
        }

        public override void Enter()
        {
            var hardwareListModel = AddDisposable(ViewState.ModelFactory.GetHardwareListModel());
            AddDisposable(ViewState.ControllerFactory.GetHardwareSetupController(hardwareListModel));
            View = ViewState.ViewFactory.GetView<HardwareSetupView>(hardwareListModel);
        }
    }
}
