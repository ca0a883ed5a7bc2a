/*
 * Asks for a client card in a popup in the older entry-card flow. It runs the general guest
 * authorization controller alongside a card input controller over the caller's model, and returns
 * the result as a guest user.
 */
using System;
using Brarovo.CashServer.Services.Data;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.ClientCardBinding;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States.EntryCard.OldBraratroCard
{
    internal sealed class ClientCardInputState : PopupState<IGuestUser>
    {
        private readonly IClientCardInputModel clientCardInputModel;

        public ClientCardInputState(IClientCardInputModel clientCardInputModel)
        {
            if (clientCardInputModel == null)
                throw new ArgumentNullException("clientCardInputModel");
            this.clientCardInputModel = clientCardInputModel;
        }

        public override Common.Ui.MvcFramework.View Enter(IPopup popup)
        {
            // Both controllers are registered as disposables, so they are released together with
            // the state.
            AddDisposable(ViewState.ControllerFactory.GetGuestAuthorization(InputEvents));
            AddDisposable(ViewState.ControllerFactory.GetClientCardInput(clientCardInputModel, popup));

            return ViewState.GetView<ClientCardInputView>(clientCardInputModel);
        }

        protected override IGuestUser ConvertResult(object result)
        {
            // Any result that isn't an IGuestUser, null included, comes back as null.
            return result as IGuestUser;
        }
    }
}
