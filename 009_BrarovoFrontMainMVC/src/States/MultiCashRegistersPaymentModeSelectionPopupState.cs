/*
 * Shows the multi-cash-register payment mode selection popup for a given model and reports its
 * outcome as a nullable bool. Enter creates the controller bound to the popup and releases it
 * together with the state, then returns the view after resetting it. ConvertResult maps any
 * non-bool result to null.
 */
using System;
using Brarovo.Front.Common.MvcFramework.ModelInterfaces;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
    internal sealed class MultiCashRegistersPaymentModeSelectionPopupState : PopupState<bool?>
    {
        private readonly IMultiCashRegistersPaymentModeSelectionModel model;

        public MultiCashRegistersPaymentModeSelectionPopupState(IMultiCashRegistersPaymentModeSelectionModel model)
        {
            if (model == null)
                throw new ArgumentNullException("model");
            this.model = model;
        }

        public override View Enter(IPopup popup)
        {
            AddDisposable(ViewState.ControllerFactory.GetMultiCashRegistersPaymentModeSelection(popup));
            return ViewState.GetView<MultiCashRegistersPaymentModeSelectionView>(model).ResetView();
        }

        protected override bool? ConvertResult(object result) => result as bool?;
    }
}
