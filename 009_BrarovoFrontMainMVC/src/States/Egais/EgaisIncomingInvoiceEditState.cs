/*
 * Opens the edit screen for one incoming EGAIS invoice. Before entry it checks the edit
 * permission, fetches the invoice and its mark confirmation, and creates a blank confirmation when
 * none exists. It then locks that confirmation through the base class; any failure cancels
 * navigation. Enter builds the controller and the view from the model prepared before entry.
 */
using System;
using System.Linq;
using Brarovo.CashServer.Services.Extensions;
using Brarovo.Data;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Egais;
using Brarovo.Front.Controllers.Interfaces;
using Brarovo.Front.Views.Egais;
using Brarovo.Framework.Data;

namespace Brarovo.Front.Main.MVC.States.Egais
{
    internal sealed class EgaisIncomingInvoiceEditState : EgaisIncomingInvoiceEditStateBase
    {
        private readonly IEgaisIncomingInvoiceInfoModel invoiceInfo;
        /// <summary>
        /// Built in BeforeEnterOverride and read in Enter, so Enter relies on a successful entry
        /// check first.
        /// </summary>
        private IEgaisIncomingInvoiceEditModel invoiceEditModel;

        public EgaisIncomingInvoiceEditState(IEgaisIncomingInvoiceInfoModel invoiceInfo)
        {
            if (invoiceInfo == null)
                throw new ArgumentNullException("invoiceInfo");
            this.invoiceInfo = invoiceInfo;
        }

        protected override bool BeforeEnterOverride(IScreenState oldState, bool navigatingBackward)
        {
            if (!ViewState.ModelFactory.ActiveSession.CurrentUser.Allowed(Permission.CAN_EDIT_EGAIS_DOCUMENTS))
            {
                return false;
            }

            var invoiceResult = ExecuteServiceCall(() => ViewState.Services.EgaisFrontDocuments.GetEgaisDocumentById(invoiceInfo.Id, EgaisDocumentTypes.EGAIS_INCOMING_INVOICE));
            // First is false when the server call failed, and the error message was already shown
            // by ExecuteServiceCall.
            if (!invoiceResult.First)
                return false;
            var retrievedDocuments = invoiceResult.Second;
            // Single throws unless exactly one incoming invoice is in the result.
            var retrievedInvoice = retrievedDocuments.OfType<EgaisIncomingInvoice>().Single();
            // With no confirmation on the server, a new one built from the invoice is locked
            // instead; more than one throws.
            var retrievedMarkConfirm = retrievedDocuments.OfType<EgaisMarkConfirm>().SingleOrDefault() ?? CreateEmptyMarkConfirmForInvoice(retrievedInvoice);
            if (!Lock(retrievedMarkConfirm))
            {
                return false;
            }

            invoiceEditModel = ViewState.ModelFactory.GetEgaisIncomingInvoiceEdit(retrievedInvoice, retrievedMarkConfirm);

            return true;
        }

        private static EgaisMarkConfirm CreateEmptyMarkConfirmForInvoice(EgaisIncomingInvoice invoice)
        {
            if (invoice == null)
                throw new ArgumentNullException("invoice");

            // The confirmation gets a new id, the restaurant department, UPDATING status, and the
            // invoice's source and id. Number and incoming date come from WbNumber and WbDate, and
            // creation is dated today.
            var markConfirm = new EgaisMarkConfirm(Guid.NewGuid(), (Guid?) ViewState.Services.Config.RestarauntDepartment.Id, EgaisMarkConfirmStatus.UPDATING, invoice.SourceRarId, invoice.Id)
            {
                DocumentNumber = invoice.WbNumber,
                DateIncoming = invoice.WbDate,
                CreatedInfo = new OperationInfo {Date = DateTime.Today},
            };

            // Each invoice item becomes a confirmation item with a new id, the same product info,
            // BRegId and Num; Cast throws if an item isn't an EgaisIncomingInvoiceItem.
            markConfirm.Items.AddRange(invoice.Items.Cast<EgaisIncomingInvoiceItem>().Select(item => new EgaisMarkConfirmItem(Guid.NewGuid(), item.ProductInfo, item.BRegId)
            {
                Num = item.Num
            }));

            return markConfirm;
        }

        public override void Enter()
        {
            // The base Enter runs first and clears the current invoice that Lock recorded.
            base.Enter();

            AddDisposable(ViewState.ControllerFactory.GetEgaisIncomingInvoiceEdit(invoiceEditModel));
            View = ViewState.ViewFactory.GetView<EgaisIncomingInvoiceEditView>(invoiceEditModel);
        }
    }
}
