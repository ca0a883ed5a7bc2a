/*
 * Shows a progress popup for a deployment update, binding an update-progress model to an
 * UpdateProgressView and handing that view the update context.
 */
using Brarovo.CashServer.Services;
using Brarovo.Deployment;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States.Upgrade
{
    internal sealed class UpdateProgressScreenState : PopupState
    {
        private readonly DeploymentUpdateContext context;

        public UpdateProgressScreenState(DeploymentUpdateContext context)
        {
            CanShowAtShutdown = true;
            this.context = context;
        }

        public override View Enter(IPopup popup)
        {
            var model = AddDisposable(ModelFactory.GetUpdateProgressModel());

            // Cancel button visibility is read from the cash server configuration each time the
            // popup is entered, not taken from the context.
            model.IsCancelButtonVisible = ServiceFactory.Instance.Config.CashServerConfig.ShowCancelButtonOnStart;
            return GetView<UpdateProgressView>(model).SetContext(context);
        }
    }
}
