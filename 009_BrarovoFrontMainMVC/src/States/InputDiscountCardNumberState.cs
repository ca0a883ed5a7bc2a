/*
 * Popup for entering a discount card number, typed as digits or read from a rolled card. The
 * controller receives the caller's card-rolled handler and the input events. ConvertResult returns
 * the card string of an IDiscountCard result, the typed digits on OK, and null otherwise.
 */
using System;
using Brarovo.CashServer.Services.Data;
using Brarovo.Framework.Common.CardProcessor;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.ValueInput;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
    internal sealed class InputDiscountCardNumberState : PopupState<string>
    {
        /// <summary>
        /// Supplied by the caller and passed straight to the controller in Enter.
        /// </summary>
        private readonly EventHandler<MultiCardRolledEventArgs> cardRolledHandler;

        /// <summary>
        /// Set in Enter; ConvertResult reads its StringValue, so Enter must have run first.
        /// </summary>
        private IDigitStringValueInputModel model;

        public InputDiscountCardNumberState(EventHandler<MultiCardRolledEventArgs> cardRolledHandler)
        {
            this.cardRolledHandler = cardRolledHandler;
        }

        public override View Enter(IPopup popup)
        {
            model = AddDisposable(ViewState.ModelFactory.GetDigitStringValueInput());
            AddDisposable(ViewState.ControllerFactory.GetInputDiscountCardNumber(popup, cardRolledHandler, InputEvents));
            return ViewState.GetView<InputDiscountCardNumberView>(model);
        }

        protected override string ConvertResult(object result)
        {
            // A card object as the result is returned before the OK check is made, so it does not
            // depend on the dialog result.
            if (result is IDiscountCard discountCard)
            {
                return discountCard.Card;
            }

            if (!IsDialogResultOk(result))
                return null;

            return model.StringValue;
        }
    }
}
