/*
 * Shows a date or time edit popup in a view type T chosen by the caller, which must have a
 * parameterless constructor. Enter attaches an edit controller to the caller's model and popup,
 * and ConvertResult passes on the result object the dialog produced.
 */
using System;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.TimeManagement;

namespace Brarovo.Front.Main.MVC.States
{
    /// <summary>
    /// Состояние экрана изменения даты или времени
    /// </summary>
    internal sealed class DateTimeState<T> : PopupState<DateTimeEditDialogResult> where T : View, new()
    {
        readonly IDateTimeEditModel model;

        /// <summary>
        /// Конструктор.
        /// </summary>
        public DateTimeState(IDateTimeEditModel model)
        {
            if (model == null) throw new ArgumentNullException("model");
            this.model = model;
        }

        /// <summary>
        /// Войти в состояние.
        /// </summary>
        public override View Enter(Brarovo.Front.Controllers.Core.Interfaces.IPopup popup)
        {
            AddDisposable(ViewState.ControllerFactory.GetDateTimeEdit(model, popup));

            return ViewState.GetView<T>(model);
        }

        protected override DateTimeEditDialogResult ConvertResult(object result)
        {
            // Any result that is not a DateTimeEditDialogResult, null included, becomes a Cancel
            // result, so callers never receive null.
            return result as DateTimeEditDialogResult ?? new DateTimeEditDialogResult(DateTimeEditDialogResultType.Cancel);
        }
    }
}
