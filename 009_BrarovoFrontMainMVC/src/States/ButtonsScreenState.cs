/*
 * Popup state that shows a set of buttons described by a model. Enter registers a keyboard
 * controller built from the popup, the model and the click callback, and returns the buttons view.
 * The state itself produces no typed result.
 */
using System;
using System.Windows.Controls.Primitives;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Buttons;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;
using Brarovo.Front.Common.Ui.MvcFramework;


namespace Brarovo.Front.Main.MVC.States
{
    /// <summary>
    /// Состояние отображения экрана кнопок
    /// </summary>
    internal sealed class ButtonsScreenState : PopupState
    {
        private readonly IButtonsModel model;
        private readonly Action<ButtonBase> clickAction;

        public ButtonsScreenState(IButtonsModel model, Action<ButtonBase> clickAction)
        {
            this.model = model;
            this.clickAction = clickAction;
        }

        public override View Enter(IPopup popup)
        {
            // The click callback reaches only the controller; this state never calls it.
            RegisterKeyboardController(ViewState.ControllerFactory.GetButtons(popup, this.model, this.clickAction));
            return ViewState.GetView<ButtonsView>(this.model);
        }
    }
}
