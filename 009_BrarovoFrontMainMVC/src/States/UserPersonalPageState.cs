/*
 * Shows one user's personal page, wiring a model, view and keyboard controller, and loads data
 * only after the screen has been entered.
 */
using Brarovo.CashServer.Services.Data;
using Brarovo.Front.Controllers.Interfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
    internal sealed class UserPersonalPageState : ScreenState
    {
        private readonly IUser user;
        private IUserPersonalPageController controller;
        private readonly bool mustLogoutOnBack;

        public UserPersonalPageState(IUser user, bool mustLogoutOnBack)
        {
            this.user = user;
            this.mustLogoutOnBack = mustLogoutOnBack;
        }

        protected override bool BeforeEnterOverride(IScreenState oldState, bool navigatingBackward)
        {
            // A null user blocks navigation to this screen.
            return user != null;
        }

        public override void Enter()
        {
            var model = AddDisposable(ViewState.ModelFactory.GetPersonalInformation(user, mustLogoutOnBack));
            View = ViewState.ViewFactory.GetView<UserPersonalPageView>(model);
            // The refresh callback casts View, so it relies on View having been set on the line
            // above before the controller calls it.
            controller = ViewState.ControllerFactory.GetUserPersonalPage(model, () => ((UserPersonalPageView)View).Update());
            RegisterKeyboardController(controller);
        }

        public override void AfterEnter()
        {
            base.AfterEnter();
            controller.InitialLoadData();
        }
    }
}
