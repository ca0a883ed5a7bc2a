/*
 * Screen for the emergency closing of cafe sessions. Entry is never refused. Enter builds the
 * operations model from the sessions that are still not closed, creates its controller and
 * attaches the view.
 */
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Maintenance;
using Brarovo.Front.Views.Maintenance;

namespace Brarovo.Front.Main.MVC.States.Maintenance
{
    /// <summary>
    /// Экстренное закрытие кафе-смен
    /// </summary>
    internal sealed class EmergencyCloseCafeSessionState : ScreenState
    {
        /// <inheritdoc />
        protected override bool BeforeEnterOverride(IScreenState oldState, bool navigatingBackward)
        {
            // There is no precondition to check, so navigation to this screen always proceeds.
            return true;
        }

        /// <inheritdoc />
        public override void Enter()
        {
            // Создаем модель паттерна MVC 
            var operationsModel = ViewState.ModelFactory.GetEmergencyOperations(ViewState.Services.CafeSessions.GetNotClosedSessions());
            // Создаем контроллер паттерна MVC
            AddDisposable(ViewState.ControllerFactory.GetEmergencyCloseCafeSession(operationsModel));

            // Присоединяем представление управления
            View = ViewState.ViewFactory.GetView<EmergencyCloseCafeSessionView>(operationsModel);
        }
    }
}
