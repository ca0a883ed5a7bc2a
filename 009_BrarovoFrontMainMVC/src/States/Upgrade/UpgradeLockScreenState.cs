/*
 * Shows the upgrade lock screen, holding the logout timer suspended through a disposable kept with
 * the state.
 */
using Brarovo.Front.Common.Ui;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States.Upgrade
{
    internal sealed class UpgradeLockScreenState : ScreenState
    {
        protected override bool BeforeEnterOverride(IScreenState oldState, bool navigatingBackward)
        {
            // Refuses entry when the current screen is already this lock screen, so it is not
            // entered twice.
            return !(oldState is UpgradeLockScreenState);
        }

        public override void Enter()
        {
            AddDisposable(MainControllerInstance.Instance.SuspendLogoutTimer());
            var model = AddDisposable(ViewState.ModelFactory.GetUpgradeLock());
            View = ViewState.ViewFactory.GetView<UpgradeLockView>(model);
        }
    }
}
