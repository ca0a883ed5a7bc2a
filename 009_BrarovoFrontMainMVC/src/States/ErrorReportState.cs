/*
 * Shows an error report popup built from an exception text, the previous steps and an HResult, and
 * allows it to be shown during shutdown. Enter pauses the main window's hotkeys until the state is
 * disposed and registers a keyboard controller for the form.
 */
using Brarovo.Front.Common.Ui;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.FrontStatus;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;
using Brarovo.Front.Common.Ui.MvcFramework;

namespace Brarovo.Front.Main.MVC.States
{
    internal sealed class ErrorReportState : PopupState
    {
        private readonly IErrorReportFormModel errorFormModel;

        public ErrorReportState(string exception, string previousSteps, int hResult)
        {
            CanShowAtShutdown = true;
            errorFormModel = AddDisposable(ViewState.ModelFactory.GetErrorReportForm(exception,
                previousSteps, hResult));
        }

        public override View Enter(IPopup popup)
        {
            AddDisposable(MainControllerInstance.Instance.MainWindow.PauseHotkeys());
            RegisterKeyboardController(new ErrorReportFormController(errorFormModel, popup));
            return ViewState.GetView<ErrorReportView>(errorFormModel);
        }

        /// <summary>
        /// The popup may close once the form model allows it, or at any time after the main
        /// controller has been asked to stop.
        /// </summary>
        internal override bool CanExit()
        {
            return errorFormModel.CanExit || MainControllerInstance.Instance.StopRequested;
        }

    }
}
