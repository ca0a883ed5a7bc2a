/*
 * Popup state that shows alerts for a table. Construction rejects a null model and marks the
 * model's own order as its selected alerted order. Enter attaches an alerts controller that gets
 * the model, the popup and the state's locked objects token.
 */
using System;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
    internal sealed class AlertsState : PopupState
    {
        private readonly ITableModel model;

        public AlertsState(ITableModel model)
        {
            if (model == null)
            {
                throw new ArgumentNullException(nameof(model));
            }
            this.model = model;
            // Changes the caller's model at construction, before the popup is shown.
            this.model.SelectedAlertedOrder = model.Order;
        }

        public override View Enter(IPopup popup)
        {
            AddDisposable(ViewState.ControllerFactory.GetAlerts(model, popup, LockedObjectsToken));
            return ViewState.GetView<AlertsView>(model);
        }
    }
}
