/*
 * Opens the editor for one line of an incoming invoice, against a mark confirmation the caller
 * already holds. Entry is refused when navigating back, without the edit permission, or when the
 * confirmation can't be locked. Enter then clears the current invoice through the base class and
 * wires barcode product search and the item editor to the view.
 */
using System;
using Brarovo.CashServer.Services.Extensions;
using Brarovo.Data;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Egais;
using Brarovo.Front.Controllers.Interfaces;
using Brarovo.Front.Views.Egais;

namespace Brarovo.Front.Main.MVC.States.Egais
{
    internal sealed class EgaisIncomingInvoiceItemEditState : EgaisIncomingInvoiceEditStateBase
    {
        private readonly IEgaisIncomingInvoiceItemInfoModel item;
        private readonly EgaisMarkConfirm markConfirm;

        public EgaisIncomingInvoiceItemEditState(IEgaisIncomingInvoiceItemInfoModel item, EgaisMarkConfirm markConfirm)
        {
            if (item == null)
                throw new ArgumentNullException("item");
            if (markConfirm == null)
                throw new ArgumentNullException("markConfirm");
            this.item = item;
            this.markConfirm = markConfirm;
        }

        protected override bool BeforeEnterOverride(IScreenState oldState, bool navigatingBackward)
        {
            // Backward navigation never re-enters this screen, so the lock is taken only on
            // forward entry.
            if (navigatingBackward)
                return false;

            if (!ViewState.ModelFactory.ActiveSession.CurrentUser.Allowed(Permission.CAN_EDIT_EGAIS_DOCUMENTS))
                return false;

            if (!Lock(markConfirm))
                return false;

            return true;
        }

        public override void Enter()
        {
            base.Enter();

            var itemEditModel = ViewState.ModelFactory.GetEgaisIncomingInvoiceItemEdit(item, markConfirm);

            // Barcode scans feed the item model's filter within the EGAIS document search scope.
            AddDisposable(ViewState.ControllerFactory.GetBarcodeProductSearch(itemEditModel.Filter, BarcodeProductSearchScope.EgaisDocumentEdit));
            AddDisposable(ViewState.ControllerFactory.GetEgaisIncomingInvoiceItemEdit(itemEditModel, InputEvents));
            View = ViewState.ViewFactory.GetView<EgaisIncomingInvoiceItemEditView>(itemEditModel);
        }
    }
}
