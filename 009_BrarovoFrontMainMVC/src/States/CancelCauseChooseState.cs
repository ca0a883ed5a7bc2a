/*
 * Popup state that shows a cancel-cause chooser. The constructor takes ownership of the model, and
 * Enter attaches a controller to the popup and returns a CommentedChooseView bound to the same
 * model.
 */
using System;
using Brarovo.CashServer.Services.Data.LockInfo;
using Brarovo.CashServer.Services.Extensions;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Controllers.Core.Interfaces;

namespace Brarovo.Front.Main.MVC.States
{
    internal sealed class CancelCauseChooseState : PopupState
    {
        private readonly ICancelCauseChooseModel cancelCauseChooseModel;

        internal CancelCauseChooseState(ICancelCauseChooseModel cancelCauseChooseModel)
        {
            if (cancelCauseChooseModel == null) throw new ArgumentNullException("cancelCauseChooseModel");
            this.cancelCauseChooseModel = AddDisposable(cancelCauseChooseModel);
        }

        public override View Enter(IPopup popup)
        {
            // The controller goes through AddDisposable, as the model did, so both are released
            // with the state.
            AddDisposable(ViewState.ControllerFactory.GetOrderCancelCauseChoose(cancelCauseChooseModel, popup));
            return ViewState.GetView<Views.CommentedChooseView>(cancelCauseChooseModel);
        }
    }
}
