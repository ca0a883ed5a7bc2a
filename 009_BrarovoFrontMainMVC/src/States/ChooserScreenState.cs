/*
 * Generic popup state that shows a button chooser over a chooser model and returns the selected
 * object as a Maybe. Enter registers the chooser controller for keyboard input and binds the same
 * model to a ButtonsView.
 */
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Buttons;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;
using Brarovo.Framework.Common;

namespace Brarovo.Front.Main.MVC.States
{
    internal sealed class ChooserScreenState<TObj> : PopupState<Maybe<TObj>>, IChooserScreenState
    {
        private readonly IChooserModel<TObj> model;

        public ChooserScreenState(IChooserModel<TObj> model)
        {
            this.model = model;
        }

        public override View Enter(IPopup popup)
        {
            RegisterKeyboardController(ViewState.ControllerFactory.GetChooser(popup, model));
            return ViewState.GetView<ButtonsView>(model);
        }

        protected override Maybe<TObj> ConvertResult(object result)
        {
            // Any result that is not OK gives Maybe.Empty instead of the current selection.
            return IsDialogResultOk(result) ? model.SelectedItem.Object : Maybe<TObj>.Empty;
        }
    }
}
