/*
 * Popup that notifies about a kitchen item update, with optional auto-close. The constructor
 * requires the notification model and stores the timeout. Enter registers the OK/Cancel keyboard
 * controller and adds an auto-closing controller only when the timeout is positive. It then shows
 * DeletedKitchenItemNotificationView for the model.
 */
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Kitchen;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views.Kitchen;
using System;

namespace Brarovo.Front.Main.MVC.States.Kitchen
{
    /// <summary>
    /// Состояние экрана уведомлений о выполнении очередей удаления
    /// </summary>
    internal sealed class UpdatedKitchenItemNotificationState : PopupState
    {
        /// <summary>
        /// The same model is both the view's model and the value handed to the auto-closing
        /// controller.
        /// </summary>
        private readonly IKitchenItemNotificationModel defaultReturnedValue;
        /// <summary>
        /// This is a TimeSpan, so its unit is whatever the caller builds it with, despite the name.
        /// </summary>
        private readonly TimeSpan? autoCloseAfterSec;

        public UpdatedKitchenItemNotificationState(IKitchenItemNotificationModel updatedKitchenItemNotification, TimeSpan? autoCloseAfterSec)
        {
            if (updatedKitchenItemNotification == null)
                throw new ArgumentNullException(nameof(updatedKitchenItemNotification));

            defaultReturnedValue = updatedKitchenItemNotification;
            this.autoCloseAfterSec = autoCloseAfterSec;
        }

        /// <inheritdoc />
        public override View Enter(IPopup popup)
        {
            RegisterKeyboardController(ViewState.ControllerFactory.GetPopupOkCancelKeyboard(popup));
            // A null, zero or negative timeout adds no auto-close, so the popup waits for input.
            // For example, TimeSpan.FromSeconds(5) passes this check and adds the auto-closing
            // controller, while TimeSpan.Zero does not.
            if (autoCloseAfterSec.HasValue && autoCloseAfterSec.Value > TimeSpan.Zero)
            {
                AddDisposable(ViewState.ControllerFactory.GetMessageBoxAutoClosing(defaultReturnedValue, popup, autoCloseAfterSec));
            }
            return ViewState.GetView<DeletedKitchenItemNotificationView>(defaultReturnedValue);
        }
    }
}
