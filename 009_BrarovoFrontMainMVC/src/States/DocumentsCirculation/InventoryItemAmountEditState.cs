/*
 * Pops up an editor for the measured amount of one product in an inventory document. The product
 * and its container measurement are both required. The model and the controller live as long as
 * the popup, and the edited measurement comes back as the result.
 */
using System;
using Brarovo.CashServer.Services.Data;
using Brarovo.CashServer.Services.Data.Documents;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States.DocumentsCirculation
{
    internal sealed class InventoryItemAmountEditState : PopupState<ContainerMeasurementInfo>
    {
        private readonly IProduct product;
        private readonly ContainerMeasurementInfo measurementInfo;

        public InventoryItemAmountEditState(IProduct product, ContainerMeasurementInfo measurementInfo)
        {
            if (product == null)
                throw new ArgumentNullException("product");
            if (measurementInfo == null)
                throw new ArgumentNullException("measurementInfo");
            this.product = product;
            this.measurementInfo = measurementInfo;
        }

        public override View Enter(IPopup popup)
        {
            var itemEditModel = AddDisposable(ViewState.ModelFactory.GetInventoryAmountEdit(product, measurementInfo));
            AddDisposable(ViewState.ControllerFactory.GetInventoryItemAmountEdit(itemEditModel, popup));
            return ViewState.GetView<InventoryItemAmountEditView>(itemEditModel);
        }

        protected override ContainerMeasurementInfo ConvertResult(object result)
        {
            // The as-cast turns a null or wrongly typed result into null instead of throwing, so
            // callers receive null when no measurement was returned.
            return result as ContainerMeasurementInfo;
        }
    }
}
