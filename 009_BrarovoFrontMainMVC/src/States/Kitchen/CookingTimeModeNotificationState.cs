/*
 * Popup state that shows a cooking-time-mode notification for a model supplied by the caller.
 * Enter registers the common OK/Cancel keyboard controller and a dedicated notification
 * controller, then returns the view bound to the same model.
 */
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Kitchen;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views.Kitchen;
using System;

namespace Brarovo.Front.Main.MVC.States.Kitchen
{
    /// <summary>
    /// Состояние экрана уведомлений автоверсии
    /// </summary>
    internal sealed class CookingTimeModeNotificationState : PopupState
    {
        private readonly ICookingTimeModeNotificationModel model;

        internal CookingTimeModeNotificationState(ICookingTimeModeNotificationModel model)
        {
            // The model is shared by the controller and the view, so a null is rejected up front.
            if(model == null)
                throw new ArgumentNullException(nameof(model));

            this.model = model;
        }

        /// <inheritdoc />
        public override View Enter(IPopup popup)
        {
            // The keyboard controller goes through RegisterKeyboardController, while the
            // notification controller is only added to the disposables.
            RegisterKeyboardController(ViewState.ControllerFactory.GetPopupOkCancelKeyboard(popup));
            AddDisposable(ViewState.ControllerFactory.GetCookingTimeModeNotification(popup, model));
            return ViewState.GetView<CookingTimeModeNotificationView>(model);
        }
    }
}
