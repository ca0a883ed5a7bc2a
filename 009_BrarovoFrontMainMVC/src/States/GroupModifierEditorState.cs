/*
 * Shows the group modifier editor for an order item and returns its DialogResult. Enter passes the
 * caller's proxy and the optional barcode search controller to the editor controller. It also
 * starts tracking product batch expiration info on all products for as long as the state lives.
 */
using System;
using Brarovo.Front.Common.MessageBox;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Controllers.Interfaces;
using Brarovo.Front.Views;
using Brarovo.Front.Common.Ui.MvcFramework;

namespace Brarovo.Front.Main.MVC.States
{
    internal sealed class GroupModifierEditorState : PopupState<DialogResult> 
    {
        private readonly IOrderItemGroupModifierProxy model;

        private readonly IBarcodeProductSearchController barcodeProductSearchController;

        public GroupModifierEditorState(IOrderItemGroupModifierProxy model,
            IBarcodeProductSearchController barcodeProductSearchController)
        {
            // Only the model is required; the barcode search controller may be null.
            if (model == null) throw new ArgumentNullException(nameof(model));
            this.model = model;
            this.barcodeProductSearchController = barcodeProductSearchController;
        }

        public override View Enter(IPopup popup)
        {
            AddDisposable(ViewState.ControllerFactory.GetGroupModifierEditor(model, barcodeProductSearchController, popup));
            AddDisposable(ViewState.ModelFactory.AllProducts.TrackProductBatchesExpirationInfo());

            return ViewState.GetView<GroupModifierEditorView>(model);
        }
        
        /// <summary>
        /// A result that is not a DialogResult, including null, becomes default(DialogResult).
        /// </summary>
        protected override DialogResult ConvertResult(object result) => (result as DialogResult?).GetValueOrDefault();
    }
}
