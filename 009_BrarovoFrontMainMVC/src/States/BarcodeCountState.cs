/*
 * Popup state that asks for a barcode count on a numeric keypad. The number input model is created
 * in integer mode with the decimal 999, and the keypad view is titled with the count edit tip.
 * ConvertResult gives the entered integer on OK, otherwise null.
 */
using Brarovo.Front.Common.Ui.AttachedServices;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.ValueInput;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Localization.Resources;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
    internal sealed class BarcodeCountState : PopupState<int?>
    {
        private INumberValueInputModel model;

        public override View Enter(IPopup popup)
        {
            model = AddDisposable(ViewState.ModelFactory.GetNumberValueInput(NumberValueInputModelMode.Integer, 999m));
            var nv = ViewState.GetView<NumpadPopupView>(model);
            AdditionalProps.SetTitle(nv, BarcodeEditorLocalResources.CountEditTipText);
            return nv;
        }

        protected override int? ConvertResult(object result)
        {
            // On OK the decimal value is cast to int, which truncates toward zero, so 12.7 would
            // give 12. Any other result gives null.
            return IsDialogResultOk(result) ? (int)model.DecimalValue : (int?)null;
        }
    }
}
