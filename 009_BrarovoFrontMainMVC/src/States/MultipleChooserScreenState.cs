/*
 * Lets the user pick several objects from a list in a popup and returns the chosen ones. The
 * controller is registered as the keyboard controller, and the result is built from the model's
 * items at the moment the popup closes.
 */
using System.Collections.Generic;
using System.Linq;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Buttons;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
    internal sealed class MultipleChooserScreenState<TObj> : PopupState<IReadOnlyList<TObj>>
    {
        private readonly IMultipleChooserModel<TObj> model;

        public MultipleChooserScreenState(IMultipleChooserModel<TObj> model)
        {
            this.model = model;
        }

        public override View Enter(IPopup popup)
        {
            RegisterKeyboardController(ViewState.ControllerFactory.GetMultipleChooser(popup, model));
            return ViewState.GetView<MultipleChooserView>(model);
        }

        protected override IReadOnlyList<TObj> ConvertResult(object result)
        {
            // On OK, returns the Object of each item whose Selected flag is set, in list order;
            // any other result gives an empty array rather than null.
            return IsDialogResultOk(result)
                ? model.Items.Where(item => item.Selected).Select(item => item.Object).ToList()
                : new TObj[0];
        }
    }
}
