/*
 * Shows the BraratroCard5 certificate authorization popup. It creates an auth model, a controller
 * listening to popup and input events, and a view, and returns the popup result as a string.
 */
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.BraratroCard51;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views.BraratroCard51;

namespace Brarovo.Front.Main.MVC.States.BraratroCard51
{
    /// <summary>State: Authorized via braratroCard5 certificate</summary>
    internal sealed class BraratroCardCertificateAuthState : PopupState<string>
    {
        /// <summary>
        /// Assigned anew on every Enter from the model factory; within this class only Enter reads
        /// it.
        /// </summary>
        private IBraratroCardCertificateAuthModel model;

        public override View Enter(IPopup popup)
        {
            model = AddDisposable(ViewState.ModelFactory.GetBraratroCardCertificateAuth());
            AddDisposable(ViewState.ControllerFactory.GetBraratroCard5CertificateAuth(model, popup, InputEvents));

            return ViewState.GetView<BraratroCardCertificateAuthView>(model);
        }

        protected override string ConvertResult(object result)
        {
            return (string) result;
        }
    }
}
