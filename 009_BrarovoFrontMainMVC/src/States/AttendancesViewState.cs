/*
 * Screen state for viewing attendances that keeps the chosen time interval between visits. The
 * constructor takes the current interval from the model factory. Enter creates the controller and
 * view, then AfterEnter asks that controller to load data for the kept interval. Exit saves the
 * interval from the attendances model, so the next AfterEnter loads it again.
 */
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.TimeManagement;
using Brarovo.Front.Controllers.Interfaces;

namespace Brarovo.Front.Main.MVC.States
{
    /// <summary>
    /// Состояние отображения экрана просмотра посещаемости
    /// </summary>
    internal sealed class AttendancesViewState : ScreenState
    {
        public AttendancesViewState() : base(null)
        {
            timeInterval = ViewState.ModelFactory.GetCurrentAttendancesTimeInterval();
        }

        protected override bool BeforeEnterOverride(IScreenState oldState, bool navigatingBackward)
        {
            return true;
        }

        public override void Enter()
        {
            var model = ViewState.ModelFactory.GetEmployeesAttendances();
            controller = ViewState.ControllerFactory.GetAttendancesView(model);
            AddDisposable(controller);
            View = ViewState.ViewFactory.GetView<Front.Views.Attendances.AttendancesScreenView>(model);
        }

        public override void AfterEnter()
        {
            base.AfterEnter();
            // The controller is assigned in Enter, so AfterEnter must follow Enter.
            // base.AfterEnter runs before the load.
            controller.InitLoadData(timeInterval);
        }

        public override void Exit(IScreenState screenState)
        {
            base.Exit(screenState);
            // Reads TimeInterval from the attendances model the factory returns at exit and keeps
            // it for the next visit.
            var model = ViewState.ModelFactory.GetEmployeesAttendances();
            timeInterval = model.TimeInterval;
        }

        #region Private fields

        private IAttendancesViewController controller;
        private IAttendancesTimeIntervalModel timeInterval;

        #endregion
    }
}
