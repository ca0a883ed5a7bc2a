/*
 * Numeric popup for a money amount. The bounds, default and currency flag go to the value-input
 * model created in Enter, and the title is set on the numpad view. On OK the model's decimal value
 * is returned, otherwise null.
 */
using Brarovo.Front.Common.Ui.AttachedServices;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.ValueInput;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
    internal sealed class MoneyPopupState : PopupState<decimal?>
    {
        /// <summary>
        /// Set in Enter and read in ConvertResult.
        /// </summary>
        private IMoneyValueInputModel model;
        private readonly string title;
        private readonly decimal minValue;
        private readonly decimal maxValue;
        private readonly decimal defaultValue;
        private readonly bool showCurrency;

        public MoneyPopupState(string title, decimal minValue, decimal maxValue, decimal defaultValue, bool showCurrency = false)
        {
            this.title = title;
            this.minValue = minValue;
            this.maxValue = maxValue;
            this.defaultValue = defaultValue;
            this.showCurrency = showCurrency;
        }

        public override View Enter(IPopup popup)
        {
            // The factory takes the maximum before the minimum, the reverse of this constructor's
            // order.
            model = AddDisposable(ViewState.ModelFactory.GetMoneyValueInput(maxValue, minValue, defaultValue, showCurrency));
            RegisterKeyboardController(ViewState.ControllerFactory.GetMessageBoxKeyboard(popup));
            var view = ViewState.GetView<NumpadPopupView>(model);
            AdditionalProps.SetTitle(view, title);
            return view;
        }

        protected override decimal? ConvertResult(object result)
        {
            // Cancelling yields null, which keeps it apart from an entered zero.
            return IsDialogResultOk(result) ? model.DecimalValue : default(decimal?);
        }
    }
}
