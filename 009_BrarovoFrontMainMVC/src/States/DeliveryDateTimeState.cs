/*
 * Shows a delivery date and time edit popup in a view type T chosen by the caller, backed by a
 * delivery-intervals model the caller supplies. It follows the same pattern as DateTimeState but
 * is not sealed. Enter attaches a delivery date-time controller to the model and popup, and
 * ConvertResult passes the dialog's result on.
 */
using System;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.TimeManagement;

namespace Brarovo.Front.Main.MVC.States
{
    /// <summary>
    /// Состояние экрана изменения даты или времени
    /// </summary>
    internal class DeliveryDateTimeState<T> : PopupState<DeliveryDateTimeEditDialogResult> where T : View, new()
    {
        readonly IDeliveryIntervalsDateTimeEditModel model;

        /// <summary>
        /// Конструктор.
        /// </summary>
        public DeliveryDateTimeState(IDeliveryIntervalsDateTimeEditModel model)
        {
            if (model == null) throw new ArgumentNullException("model");
            this.model = model;
        }

        /// <summary>
        /// Войти в состояние.
        /// </summary>
        public override View Enter(Brarovo.Front.Controllers.Core.Interfaces.IPopup popup)
        {
            AddDisposable(ViewState.ControllerFactory.GetDeliveryDateTimeEdit(model, popup));

            return ViewState.GetView<T>(model);
        }

        protected override DeliveryDateTimeEditDialogResult ConvertResult(object result)
        {
            // Anything else, including null, is reported as Cancel, so callers never see null.
            return result as DeliveryDateTimeEditDialogResult ?? new DeliveryDateTimeEditDialogResult(DateTimeEditDialogResultType.Cancel);
        }
    }
}
