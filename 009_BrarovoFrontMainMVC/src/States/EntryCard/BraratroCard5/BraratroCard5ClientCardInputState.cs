/*
 * Asks for a client card in a popup for BraratroCard5 entry. A guest authorization controller
 * takes the input events, while a card input controller works the caller's input model. The popup
 * result comes back as a customer entity.
 */
using System;
using Brarovo.CashServer.Services.Data;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.ClientCardBinding;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States.EntryCard.BraratroCard5
{
    internal sealed class BraratroCard5ClientCardInputState : PopupState<ICustomerEntity>
    {
        private readonly IClientCardInputModel clientCardInputModel;

        public BraratroCard5ClientCardInputState(IClientCardInputModel clientCardInputModel)
        {
            if (clientCardInputModel == null)
                throw new ArgumentNullException(nameof(clientCardInputModel));
            this.clientCardInputModel = clientCardInputModel;
        }

        public override Common.Ui.MvcFramework.View Enter(IPopup popup)
        {
            AddDisposable(ViewState.ControllerFactory.GetEntryCardGuestAuthorization(InputEvents));
            AddDisposable(ViewState.ControllerFactory.GetClientCardInput(clientCardInputModel, popup));
            return ViewState.GetView<ClientCardInputView>(clientCardInputModel);
        }

        protected override ICustomerEntity ConvertResult(object result)
        {
            // Any result that isn't an ICustomerEntity, null included, becomes null.
            return result as ICustomerEntity;
        }
    }
}
