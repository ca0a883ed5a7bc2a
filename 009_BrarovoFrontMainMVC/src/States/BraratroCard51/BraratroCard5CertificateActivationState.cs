/*
 * Shows the BraratroCard5 certificate activation popup for one order. The constructor stores the
 * order and authorization data. Enter builds an activation model from them, attaches a controller
 * fed by the popup and input events, and returns the matching view.
 */
using Brarovo.CashServer.Services.Data.BraratroCard51;
using Brarovo.CashServer.Services.Data.Orders;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views.BraratroCard51;

namespace Brarovo.Front.Main.MVC.States.BraratroCard51
{
    /// <summary>State: BraratroCard5 activation screen</summary>
    internal sealed class BraratroCard5CertificateActivationState : PopupState
    {
        /// <summary>Current order</summary>
        private readonly IBaseOrder order;

        /// <summary>Authorization method</summary>
        private readonly AuthorizationData authData;

        public BraratroCard5CertificateActivationState(IBaseOrder order, AuthorizationData authData)
        {
            this.order = order;
            this.authData = authData;
        }

        public override View Enter(IPopup popup)
        {
            // The model and the controller are both registered as disposables, so leaving the
            // popup releases them together; the controller receives the same model instance the
            // view shows.
            var editor = AddDisposable(ViewState.ModelFactory.GetBraratroCard5CertificateActivation(order, authData));
            AddDisposable(ViewState.ControllerFactory.GetBraratroCard5CertificateActivation(editor, popup, InputEvents));

            return ViewState.GetView<BraratroCard5CertificateActivationView>(editor);
        }
    }
}
