/*
 * Opens a popup for choosing an order-item write-off type, using a model supplied by the caller
 * and a controller that receives the title, user condition and popup.
 */
using System;
using Brarovo.CashServer.Services.Data;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
    internal sealed class WriteoffTypeChooseState : PopupState
    {
        private readonly IWriteoffTypeChooseModel writeoffTypeChooseModel;
        private readonly string title;
        private readonly Func<IUser, bool> condition;

        public WriteoffTypeChooseState(IWriteoffTypeChooseModel writeoffTypeChooseModel, string title, Func<IUser, bool> condition)
        {
            // All three arguments are required and checked here, before any popup is shown.
            if (writeoffTypeChooseModel == null)
                throw new ArgumentNullException("writeoffTypeChooseModel");
            if (title == null)
                throw new ArgumentNullException("title");
            if (condition == null)
                throw new ArgumentNullException("condition");
            this.writeoffTypeChooseModel = writeoffTypeChooseModel;
            this.title = title;
            this.condition = condition;
        }

        public override View Enter(IPopup popup)
        {
            // Only the controller is registered for disposal. The model is not created here, so
            // its lifetime stays with the caller.
            AddDisposable(ControllerFactory.GetOrderItemsWriteoffTypeChoose(writeoffTypeChooseModel, title, condition, popup));
            return GetView<WriteoffTypeChooseView>(writeoffTypeChooseModel);
        }
    }
}
