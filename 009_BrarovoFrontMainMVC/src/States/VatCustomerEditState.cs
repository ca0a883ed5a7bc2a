/*
 * Runs a popup that edits the customer and cheque number for a VAT invoice and turns a confirmed
 * dialog into VatInvoiceParameters. The model is built in Enter and read again in ConvertResult,
 * so a result can only be converted after Enter has run.
 */
using System;
using Brarovo.CashServer.Services.Data;
using Brarovo.CashServer.Services.Data.Orders;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
    internal sealed class VatCustomerEditState : PopupState<VatInvoiceParameters>
    {
        private readonly IBaseOrder baseOrder;
        private readonly ICustomerEntity customer;
        private readonly string chequeNumber;
        private readonly string vatInvoiceNumber;
        private readonly DateTime documentTime;
        private readonly bool isOriginal;
        private IVatInvoiceViewModel model;

        public VatCustomerEditState(IBaseOrder baseOrder, ICustomerEntity customer, string chequeNumber, string vatInvoiceNumber, DateTime documentTime, bool isOriginal)
        {
            // Order, customer and invoice number are required. chequeNumber may be null and only
            // seeds the model.
            if (baseOrder == null)
                throw new ArgumentNullException("baseOrder");
            if (customer == null)
                throw new ArgumentNullException("customer");
            if (vatInvoiceNumber == null)
                throw new ArgumentNullException("vatInvoiceNumber");
            this.baseOrder = baseOrder;
            this.customer = customer;
            this.chequeNumber = chequeNumber;
            this.vatInvoiceNumber = vatInvoiceNumber;
            this.documentTime = documentTime;
            this.isOriginal = isOriginal;
        }

        public override View Enter(IPopup popup)
        {
            model = AddDisposable(ModelFactory.GetVatInvoiceView(customer, chequeNumber));
            // Two controllers share the same model, one for customer editing and one for the
            // invoice dialog, and both are disposed with the state.
            AddDisposable(ControllerFactory.GetCustomerHostEdit(model));
            AddDisposable(ControllerFactory.GetVatInvoice(model, popup));
            return GetView<VatCustomerEditView>(model);
        }

        protected override VatInvoiceParameters ConvertResult(object result)
        {
            if (!IsDialogResultOk(result))
                return null;
            // Customer id and cheque number come from the edited model, while order, invoice
            // number, time and the original flag are passed through unchanged.
            return new VatInvoiceParameters(baseOrder, model.Customer.Id, model.ChequeNumber, vatInvoiceNumber, documentTime, isOriginal);
        }
    }
}
