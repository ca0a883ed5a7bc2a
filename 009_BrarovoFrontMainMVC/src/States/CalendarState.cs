/*
 * Popup state for choosing a date. The model must not be null. Enter registers the generic message
 * box keyboard controller and returns an initialised calendar view. On OK the result is the
 * model's Date; any other result gives null.
 */
using System;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.TimeManagement;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
    /// <summary>
    /// Состояние выбора даты
    /// </summary>
    internal sealed class CalendarState : PopupState<DateTime?>
    {
        private readonly IDateTimeEditModel model;

        public CalendarState(IDateTimeEditModel model)
        {
            if (model == null)
            {
                throw new ArgumentNullException(nameof(model));
            }
            this.model = model;
        }

        public override View Enter(IPopup popup)
        {
            RegisterKeyboardController(ViewState.ControllerFactory.GetMessageBoxKeyboard(popup));
            return ViewState.GetView<CalendarView>(model).Init();
        }

        protected override DateTime? ConvertResult(object result)
        {
            // For example, cancelling gives null even if a date was picked in the model.
            return IsDialogResultOk(result) ? model.Date : (DateTime?)null;
        }
    }
}
