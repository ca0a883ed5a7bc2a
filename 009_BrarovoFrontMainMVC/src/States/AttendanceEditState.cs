/*
 * Popup state for adding or editing one employee attendance. The edit model is built in the
 * constructor from the attendance, the time interval and the user, so it exists before the popup
 * opens. Enter only attaches a controller and returns the view. On OK the same edit model instance
 * is returned; otherwise the result is null.
 */
using System;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.TimeManagement;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views.Attendances;

namespace Brarovo.Front.Main.MVC.States
{
    /// <summary>
    /// Состояние отображения экрана добавления/редактирования явок сотрудника
    /// </summary>
    internal sealed class AttendanceEditState : PopupState<IAttendanceEditModel>
    {
        private readonly IAttendanceEditModel attendanceEditModel;

        /// <summary>
        /// Only timeInterval and user are null-checked; attendanceModel is passed to the model
        /// factory as given.
        /// </summary>
        public AttendanceEditState(IAttendanceModel attendanceModel, ITimeIntervalModel timeIntervalModel, CashServer.Services.Data.IUser user)
        {
            if (timeIntervalModel == null)
            {
                throw new ArgumentNullException(nameof(timeIntervalModel));
            }

            if (user == null)
            {
                throw new ArgumentNullException(nameof(user));
            }

            this.attendanceEditModel = AddDisposable(ViewState.ModelFactory.GetAttendanceEdit(attendanceModel, timeIntervalModel, user));
        }

        public override View Enter(IPopup popup)
        {
            AddDisposable(ViewState.ControllerFactory.GetAttendanceEdit(this.attendanceEditModel, popup));
            return ViewState.GetView<AttendanceEditView>(attendanceEditModel);
        }

        protected override IAttendanceEditModel ConvertResult(object result)
        {
            if (!IsDialogResultOk(result))
            {
                return null;
            }

            // Returns the model the controller edited, not a new object built from it.
            return this.attendanceEditModel;
        }
    }
}
