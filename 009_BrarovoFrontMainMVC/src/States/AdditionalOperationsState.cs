/*
 * Shows the additional operations screen as a full screen state. Enter builds the model, handing
 * the stored evaluator delegate to the model factory without calling it. It then registers a
 * keyboard controller, a personal page controller and an external UI operations object, and
 * creates the view. Objects passed to AddDisposable are kept with the state. Backward navigation
 * from another instance of the same state is refused, so the screen is not re-entered from itself.
 */
using System;
using Brarovo.Front.Controllers.Interfaces;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Controllers.Core;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Controllers.Interfaces.VoIP;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
    internal sealed class AdditionalOperationsState : ScreenState, IPbxAllowedScreenState, ITapiAllowedScreenState
    {
        internal AdditionalOperationsState(Func<bool> hasOldPluginsConfigPagesEvaluator) : base(null)
        {
            // Only the delegate is stored here; it is not invoked by this state.
            this.hasOldPluginsConfigPagesEvaluator = hasOldPluginsConfigPagesEvaluator;
        }

        public override void Enter()
        {
            var model = AddDisposable(ViewState.ModelFactory.GetAdditionalOperations(hasOldPluginsConfigPagesEvaluator));
            RegisterKeyboardController(ViewState.ControllerFactory.GetAdditionalOperations(model));
            // The personal page controller receives the model's PersonalInformation and null as
            // its second argument. It is registered but not kept in a field.
            AddDisposable(ViewState.ControllerFactory.GetUserPersonalPage(model.PersonalInformation, null));
            ExternalUiOperations = AddDisposable(ViewState.ControllerFactory.GetExternalUiOperations());
            View = ViewState.ViewFactory.GetView<AdditionalOperationsView>(model);
        }

        protected override bool BeforeEnterOverride(IScreenState oldState, bool navigatingBackward)
        {
            // Refuses entry only when going back and the previous state is also this type; every
            // other transition returns true.
            if (navigatingBackward && oldState is AdditionalOperationsState)
            {
                return false;
            }
            return true;
        }

        public override void NotifyScreenChanged()
        {
            // Forwards the screen change to the API extension notifications.
            ViewState.Services.ApiExtensions.Notifications.NotifyOnAdditionalOperationsScreenChanged();
        }

        private readonly Func<bool> hasOldPluginsConfigPagesEvaluator;
    }
}
