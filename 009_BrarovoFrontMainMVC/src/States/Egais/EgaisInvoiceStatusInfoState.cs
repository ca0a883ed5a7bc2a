/*
 * Shows the status information of an EGAIS invoice in a popup; the status info goes straight to
 * the view, with no model or controller.
 */
using System;
using Brarovo.Front.Common.Ui;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Egais;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views.Egais;

namespace Brarovo.Front.Main.MVC.States.Egais
{
    internal sealed class EgaisInvoiceStatusInfoState : PopupState
    {
        private readonly IEgaisInvoiceStatusInfo egaisInvoiceStatusInfo;

        public EgaisInvoiceStatusInfoState(IEgaisInvoiceStatusInfo egaisInvoiceStatusInfo)
        {
            // Null is rejected at construction, so Enter always has status info to display.
            if (egaisInvoiceStatusInfo == null)
                throw new ArgumentNullException("egaisInvoiceStatusInfo");
            this.egaisInvoiceStatusInfo = egaisInvoiceStatusInfo;
        }

        public override Common.Ui.MvcFramework.View Enter(IPopup popup)
        {
            return ViewState.GetView<EgaisInvoiceStatusInfoView>(egaisInvoiceStatusInfo);
        }
    }

}
