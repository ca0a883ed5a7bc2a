/*
 * Screen for linking cash drawers by hand. Enter builds its model, a controller over that model
 * and the view, and registers model and controller for disposal; BeforeEnterOverride accepts every
 * entry.
 */
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
    internal sealed class ManualLinkCashDrawersState : ScreenState
    {
        public ManualLinkCashDrawersState() : base(null)
        {
        }

        protected override bool BeforeEnterOverride(IScreenState oldState, bool navigatingBackward)
        {
            return true; //okay
        }

        public override void Enter()
        {
            var manualLinkCashDrawersModel = AddDisposable(ViewState.ModelFactory.GetManualLinkCashDrawers());
            AddDisposable(ViewState.ControllerFactory.GetManualLinkCashDrawers(manualLinkCashDrawersModel));
            View = ViewState.ViewFactory.GetView<ManualLinkCashDrawersView>(manualLinkCashDrawersModel);
        }
    }
}
