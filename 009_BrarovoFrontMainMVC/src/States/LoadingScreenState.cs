/*
 * Loading screen state. Enter builds the loading screen model, its controller and its view, and
 * registers model and controller for disposal; entry is never refused.
 */
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
    internal sealed class LoadingScreenState : ScreenState
    {
        public LoadingScreenState() : base(null)
        {
        }

        protected override bool BeforeEnterOverride(IScreenState oldState, bool navigatingBackward)
        {
            return true; //окей
        }

        public override void Enter()
        {
            var loadingScreenModel = AddDisposable(ViewState.ModelFactory.GetLoadingScreen());
            AddDisposable(ViewState.ControllerFactory.GetLoadingScreen(loadingScreenModel));
            View = ViewState.ViewFactory.GetView<LoadingScreenView>(loadingScreenModel);
        }
        /// <summary>
        /// Overridden with an empty body, so entering this screen sends no screen-changed
        /// notification.
        /// </summary>
        public override void NotifyScreenChanged()
        {
        }
    }
}
