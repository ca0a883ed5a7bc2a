/*
 * Popup state for paying with the BraratroCard51 card. The constructor stores the sum limits and
 * the exact-sum flag, and Enter builds the payment model and its controller from them.
 * ConvertResult ignores the result object itself and reads the entered sum from the model's numpad
 * state. A non-OK result gives null, so callers can tell a cancelled payment from a confirmed sum.
 */
using System;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views.BraratroCard51;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.ValueInput;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.BraratroCard51;

namespace Brarovo.Front.Main.MVC.States.BraratroCard51
{
    /// <summary>
    /// Состояние экрана оплаты скидочной картой
    /// </summary>
    internal sealed class BraratroCard51PaymentState : PopupState<Decimal?>
    {
        private readonly decimal maxPaymentSum;
        private readonly decimal initialSum;
        private readonly decimal? bonusesSum;
        /// <summary>
        /// This field is assigned only in Enter, and ConvertResult reads it, so Enter must have run
        /// before a result is converted.
        /// </summary>
        private IBraratroCard51PaymentModel model;
        private bool setExactSum;

        public BraratroCard51PaymentState(decimal maxPaymentSum, decimal initialSum, decimal? bonusesSum, bool setExactSum)
        {
            this.maxPaymentSum = maxPaymentSum;
            this.initialSum = initialSum;
            this.bonusesSum = bonusesSum;
            this.setExactSum = setExactSum;
        }

        /// <inheritdoc />
        public override View Enter(IPopup popup)
        {
            // All four constructor values reach the model factory unchanged; that factory decides
            // how they limit input.
            model = AddDisposable(ViewState.ModelFactory.GetBraratroCard51Payment(maxPaymentSum, initialSum, bonusesSum, setExactSum));
            AddDisposable(ViewState.ControllerFactory.GetBraratroCard51Payment(model, popup));

            return ViewState.GetView<BraratroCard51PaymentView>(model);
        }

        /// <inheritdoc />
        protected override decimal? ConvertResult(object result)
        {
            // A cancelled or otherwise non-OK result returns null before the model is read.
            if (!IsDialogResultOk(result))
                return null;

            // The sum is whatever value the numpad state holds when the dialog closes with OK.
            return model.SumNumpadState.DecimalValue;
        }
    }
}
