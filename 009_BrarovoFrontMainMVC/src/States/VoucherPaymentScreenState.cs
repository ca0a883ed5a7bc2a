/*
 * Asks for a whole number of vouchers in a popup and returns it, or null when the dialog is not
 * confirmed.
 */
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.ValueInput;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
    internal sealed class VoucherPaymentScreenState : PopupState<int?>
    {
        /// <summary>
        /// Fits within int, so the cast in ConvertResult cannot overflow for values up to this
        /// bound.
        /// </summary>
        private const decimal MAX_COUNT = 99999999m;

        private readonly int defaultCount;

        private INumberValueInputModel model;

        public VoucherPaymentScreenState(int defaultCount)
        {
            this.defaultCount = defaultCount;
        }

        public override View Enter(IPopup popup)
        {
            model = AddDisposable(ModelFactory.GetNumberValueInput(NumberValueInputModelMode.Int, MAX_COUNT, 0, defaultCount));
            model.Precision = 0;
            return GetView<VoucherPaymentView>(model);
        }

        protected override int? ConvertResult(object result)
        {
            if (!IsDialogResultOk(result))
                return null;
            // The decimal is truncated to int; with precision 0, a value such as 12 comes back as
            // 12.
            return (int)model.DecimalValue;
        }
    }
}
