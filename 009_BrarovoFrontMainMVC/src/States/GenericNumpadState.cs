/*
 * Shows a numpad popup over a model supplied by the caller and reports whether it was confirmed.
 * Enter attaches a generic numpad controller, sets the view's title through AdditionalProps and
 * returns the view. The model is not passed to AddDisposable here, so the caller keeps ownership
 * of it.
 */
using Brarovo.Front.Common.Ui.AttachedServices;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;
using Brarovo.Front.Common.Ui.MvcFramework;

namespace Brarovo.Front.Main.MVC.States
{
    internal sealed class GenericNumpadState : PopupState<bool>
    {
        private readonly string title;
        private readonly IGenericNumpadModel model;

        public GenericNumpadState(IGenericNumpadModel model, string title)
        {
            this.title = title;
            this.model = model;
        }

        public override View Enter(IPopup popup)
        {
            AddDisposable(ViewState.ControllerFactory.GetGenericNumpad(model, popup));

            var result = ViewState.GetView<GenericNumpadView>(model);
            AdditionalProps.SetTitle(result, title);

            return result;
        }

        protected override bool ConvertResult(object result) => IsDialogResultOk(result);
    }
}
