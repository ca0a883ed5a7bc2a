/*
 * Shows the guest count numpad over a caller-supplied model and reports whether it was confirmed.
 * Enter attaches both the generic numpad controller and a guest numpad controller to the same
 * model and popup. It then initializes the view with whether an additional guest is possible and
 * sets the title.
 */
using Brarovo.Front.Common.Ui.AttachedServices;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;
using Brarovo.Front.Common.Ui.MvcFramework;

namespace Brarovo.Front.Main.MVC.States
{
    internal sealed class GuestCountScreenState : PopupState<bool>
    {
        private readonly string title;
        private readonly bool additionalGuestPossible;
        private readonly IGenericNumpadModel model;

        public GuestCountScreenState(IGenericNumpadModel model, string title, bool additionalGuestPossible)
        {
            this.title = title;
            this.additionalGuestPossible = additionalGuestPossible;
            this.model = model;
        }

        public override View Enter(IPopup popup)
        {
            AddDisposable(ViewState.ControllerFactory.GetGenericNumpad(model, popup));
            AddDisposable(ViewState.ControllerFactory.GetGuestNumpad(model, popup));

            // Init returns the view itself, so its result is what gets the title and is returned.
            var view = ViewState.GetView<GuestCountView>(model).Init(additionalGuestPossible);
            AdditionalProps.SetTitle(view, title);

            return view;
        }
        
        protected override bool ConvertResult(object result) => IsDialogResultOk(result);
    }
}
