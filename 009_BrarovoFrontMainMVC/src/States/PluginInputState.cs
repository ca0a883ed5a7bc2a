/*
 * Shows a popup that asks a plugin's user for a magnetic card, a number, or either one, and
 * returns the value as an input result. A card-only request shows a message box that waits for a
 * card swipe. Any request that includes a number uses a numeric pad, with card listening added
 * when a card is also allowed.
 */
using System;
using Brarovo.Common.Ui.MvcFramework;
using Brarovo.CashServer.Services.Api;
using Brarovo.CashServer.Services.Api.Input;
using Brarovo.Front.Common.MessageBox;
using Brarovo.Front.Common.Ui.AttachedServices;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.ValueInput;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;
using Brarovo.Front.Localization.Resources;

namespace Brarovo.Front.Main.MVC.States
{
    internal sealed class PluginInputState : PopupState<IInputResult>
    {
        private readonly string title;
        private readonly bool cardRequired;
        private readonly bool numberRequired;
        private readonly int? initialValue;
        private readonly string okBtnText;
        private readonly string cancelBtnText;

        private IGenericNumpadModel numpadModel;
        private IMagnetCardListenerModel magnetCardModel;

        /// <summary>
        /// At least one of card or number must be required; asking for neither throws
        /// InvalidOperationException.
        /// </summary>
        public PluginInputState(string title, bool cardRequired, bool numberRequired, int? initialValue, string okBtnText = null, string cancelBtnText = null)
        {
            if (!cardRequired && !numberRequired)
            {
                throw new InvalidOperationException();
            }

            this.title = title;
            this.cardRequired = cardRequired;
            this.numberRequired = numberRequired;
            this.initialValue = initialValue;
            this.okBtnText = okBtnText;
            this.cancelBtnText = cancelBtnText;
        }

        public override View Enter(IPopup popup)
        {
            // The card listener is attached whenever a card is required, including alongside the
            // numpad, so a swipe can complete the popup there too.
            if (cardRequired)
            {
                magnetCardModel = AddDisposable(ViewState.ModelFactory.GetMagnetCardListener());
                AddDisposable(ViewState.ControllerFactory.GetMagnetCardListener(magnetCardModel, popup, InputEvents));
            }
            View view;
            // For a card-only request the message box offers just a cancel button, and focus does
            // not go to it, so a key press does not dismiss the prompt by accident.
            if (cardRequired && !numberRequired)
            {
                RegisterKeyboardController(ViewState.ControllerFactory.GetMessageBoxKeyboard(popup));
                var msg = ViewState.ModelFactory.MessageBox<DialogResult>();
                msg.Title = title;
                msg.Message = CommonLocalResources.RollUpCard;
                msg.MiddleButtonContent = (cancelBtnText ?? CommonUILocalResources.CANCEL);
                msg.SetKeyboadFocusToDefaultButton = false;
                view = ViewState.GetView<MessageBoxView>(msg);
            }
            else 
            {
                // Only whole numbers up to int.MaxValue are accepted, with no lower bound and no
                // message for an empty value.
                numpadModel = AddDisposable(ViewState.ModelFactory.GetGenericNumpad(min: null, max: int.MaxValue, emptyErrorMessage: null, maxOverflowMessage: CommonUILocalResources.MaximumCommonCountMessageTemplate, title: title, isDecimalPointEnabled: false, okBtnText: okBtnText, cancelBtnText: cancelBtnText));
                if (initialValue!=null)
                {
                    numpadModel.NumberValueInput.SetValue(initialValue.Value);
                }
                AddDisposable(ViewState.ControllerFactory.GetGenericNumpad(numpadModel, popup));
                view = ViewState.GetView<GenericNumpadView>(numpadModel);
                AdditionalProps.SetTitle(view, title);
            }
            return view;
        }

        /// <summary>
        /// Cancel gives null. When both kinds are allowed, a read card wins over a typed number. If
        /// OK arrives with neither a card nor a number for the allowed kinds, NotSupportedException
        /// is thrown; for example, a card-only popup confirmed without a swipe throws.
        /// </summary>
        protected override IInputResult ConvertResult(object result)
        {
            if (!IsDialogResultOk(result))
            {
                return null;
            }
            if (cardRequired)
            {
                if (magnetCardModel?.Card != null)
                {
                    return new CardInputResult(magnetCardModel.Card);
                }
            }
            if (numberRequired)
            {
                if (numpadModel?.AmountSelected != null)
                {
                    return new NumberInputResult(numpadModel.AmountSelected.Value);
                }
            }
            throw new NotSupportedException();
        }
    }
}
