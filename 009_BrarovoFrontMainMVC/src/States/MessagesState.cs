/*
 * Popup that lists messages through a reset view, and calls MarkRead when it exits, whatever the
 * result.
 */
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
    internal sealed class MessagesState : PopupState
    {
        public override View Enter(IPopup popup)
        {
            return ViewState.GetView<MessagesView>(AddDisposable(ViewState.ModelFactory.GetMessages())).ResetView();
        }

        protected internal override void Exit(object result)
        {
            ViewState.Services.Messages.MarkRead();
        }
    }
}
