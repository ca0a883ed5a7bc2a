/*
 * Screen state for editing one employee's attendances. Entry is always allowed. Enter works on the
 * model returned by the employee's CreateCopy, which is registered with AddDisposable, rather than
 * on the employee object passed in.
 */
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.TimeManagement;

namespace Brarovo.Front.Main.MVC.States
{
    /// <summary>
    /// Состояние отображения экран изменения посещаемости
    /// </summary>
    internal sealed class AttendancesEditState : ScreenState
    {
        public AttendancesEditState(IEmployeeModel employee) : base(null)
        {
            this.employee = employee;
        }

        protected override bool BeforeEnterOverride(IScreenState oldState, bool navigatingBackward)
        {
            // Always true: entry is permitted in both directions.
            return true;
        }

        public override void Enter()
        {
            var model = AddDisposable(this.employee.CreateCopy());
            AddDisposable(ViewState.ControllerFactory.GetAttendancesEdit(model));
            View = ViewState.ViewFactory.GetView<Front.Views.Attendances.AttendancesEditView>(model);
        }

        #region Private fields

        /// <summary>
        /// The caller's model; Enter reads it only to call CreateCopy.
        /// </summary>
        private IEmployeeModel employee;

        #endregion
    }
}
