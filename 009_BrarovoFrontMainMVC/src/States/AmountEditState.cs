/*
 * Popup state for editing a quantity in a model supplied by the caller. The result is only whether
 * the dialog ended with OK. The edited amount is not returned: callers read it back from the model
 * they passed in.
 */
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
    /// <summary>
    /// Состояние отображения экрана редактирования количества
    /// </summary>
    internal sealed class AmountEditState : PopupState<bool>
    {
        public AmountEditState(IAmountEditModel model)
        {
            this.model = model;
        }

        public override View Enter(IPopup popup)
        {
            AddDisposable(ViewState.ControllerFactory.GetAmountEdit(model, popup));
            // The view is initialised through Init before it is returned to the popup.
            return ViewState.GetView<AmountEditView>(model).Init();
        }

        protected override bool ConvertResult(object result)
        {
            return IsDialogResultOk(result);
        }

        #region POD FIELDS AND AUTOPROPERTIES
        private readonly IAmountEditModel model;
        #endregion
    }
}
