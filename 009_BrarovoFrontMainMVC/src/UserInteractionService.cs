/*
 * Shows messages and yes/no style prompts to the user through the view manager's message box. Each
 * request is handed to UiDispatcher, so the dialog runs on the UI thread while the caller may be
 * on another thread. The view manager is fetched once through the dispatcher and cached for later
 * calls.
 */
using System;
using Brarovo.CashServer.Services;
using Brarovo.Framework.Attributes.JetBrains;
using Brarovo.Framework.Common;
using Brarovo.Front.Controllers.Core;
using Brarovo.Front.Controllers.Core.Interfaces;

namespace Brarovo.Front.Main.MVC
{
    /// <inheritdoc />
    [UsedImplicitly]
    internal sealed class UserInteractionService : IUserInteractionService
    {
        /// <summary>
        /// Null until ViewManager is first read; it holds the first non-null result from then on.
        /// </summary>
        private IViewManager viewManager;

        /// <summary>
        /// Reads Controller.ViewManager on the UI dispatcher; if that yields null, the field stays
        /// null and the next access asks again.
        /// </summary>
        private IViewManager ViewManager => viewManager ?? (viewManager = UiDispatcher.Execute(() => Controller.ViewManager));

        private Front.Common.Ui.MvcFramework.IMessageBox MessageBox => ViewManager.MessageBox;

        public void ShowOk(string message, string title)
        {
            UiDispatcher.Execute(() => MessageBox.ShowOk(message, title));
        }

        public void SendErrorMessageAsync(string message)
        {
            // The value returned by ExecuteAsync is discarded, so this method does not wait on the
            // error dialog.
            UiDispatcher.ExecuteAsync(() => MessageBox.ShowError(message));
        }

        public void SendErrorMessage(string message)
        {
            UiDispatcher.Execute(() => MessageBox.ShowError(message));
        }

        public void SendWarningMessage(string message, TimeSpan? autoCloseTimeout = null, string autoCloseReason = null)
        {
            UiDispatcher.Execute(() => MessageBox.ShowWarning(message, autoCloseTimeout: autoCloseTimeout, autoCloseReason: autoCloseReason));
        }

        public bool SendTrueFalseRequest(string title, string description, string trueResponseTitle, string falseResponseTitle)
        {
            // The method group is turned into a delegate here, so MessageBox and ViewManager are
            // resolved on the calling thread before the dispatcher runs it.
            return UiDispatcher.Execute<string, string, string, string, bool>(MessageBox.ShowVariant1Variant2, 
                description, 
                title, 
                trueResponseTitle, 
                falseResponseTitle);
        }

        public bool SendYesNoRequest(string title, string description, string yesResponseTitle = null, string noResponseTitle = null)
        {
            return UiDispatcher.Execute<string, string, string, string, bool>(MessageBox.ShowYesNo, 
                description, 
                title, 
                yesResponseTitle, 
                noResponseTitle);
        }

        public bool SendConfirmationWithTimeOut(string title, string description, string firstButtonText, string secondButtonText, string autoCloseReason, TimeSpan? autoCloseTimeout, bool? defaultResult = false)
        {
            // defaultResult is passed as the cancel default and autoCloseReason as the cancel
            // reason.
            return UiDispatcher.Execute(() => MessageBox.ShowVariant1Variant2AutoCloseWithReason(
                defaultResultCancel: defaultResult,
                cancelReason: autoCloseReason,
                autoCloseTimeout: autoCloseTimeout,
                text: description,
                title: title,
                first: firstButtonText,
                second: secondButtonText));
        }

        /// <summary>
        /// The delegate takes no arguments and its nullable result is returned unchanged.
        /// </summary>
        public bool? SendConfirmRequest() => UiDispatcher.Execute<bool?>(MessageBox.ShowConfirmSignature);
    }
}
