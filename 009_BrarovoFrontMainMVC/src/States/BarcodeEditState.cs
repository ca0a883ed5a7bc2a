/*
 * Screen state for the barcode editor. BeforeEnterOverride resolves the section of the local
 * terminal and stores it for Enter. Entry needs a barcode printer in that section and the barcode
 * edit permission. Enter builds the barcode model from the stored section and attaches product
 * search, barcode edit, dynamic region and fast menu controllers, all registered with
 * AddDisposable.
 */
using Brarovo.Data;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Sections;
using Brarovo.Front.Localization.Resources;
using Brarovo.Front.Views;
using Brarovo.CashServer.Services.Extensions;

namespace Brarovo.Front.Main.MVC.States
{
    internal sealed class BarcodeEditState : ScreenState
    {
        private ISectionModel section;

        public BarcodeEditState() : base(null)
        {
        }

        protected override bool BeforeEnterOverride(IScreenState oldState, bool navigatingBackward)
        {
            // The section is kept in a field because Enter uses it. Enter therefore relies on this
            // check having run first.
            section = ViewState.ModelFactory.GetSection(ViewState.Services.Documents.GetPointOfDocumentCreationForLocalTerminal());
            if (section.RestaurantSection.BarcodePrinter == null)
            {
                // The missing-printer warning appears only when navigating forward; going back is
                // refused without a message.
                if (!navigatingBackward)
                {
                    ViewState.MessageBox.ShowOk(BarcodeEditorLocalResources.NoBarcoderPrinterWarning, CommonUILocalResources.Print);
                }
                return false;
            }
            // Once a printer exists, entry depends only on the current user's permission, and a
            // refusal shows no message.
            return ViewState.ModelFactory.ActiveSession.CurrentUser.Allowed(Permission.CAN_EDIT_BARCODES);
        }

        public override void Enter()
        {
            var model = AddDisposable(ViewState.ModelFactory.GetBarcode(section));
            View = ViewState.ViewFactory.GetView<BarcodeEditorView>(model);
            AddDisposable(ViewState.ControllerFactory.GetBarcodeProductSearch(model.Menu.DynamicRegion.Filter));
            AddDisposable(ViewState.ControllerFactory.GetBarcodeEdit(model, InputEvents));
            AddDisposable(ViewState.ControllerFactory.GetDynamicRegion(model.Menu.DynamicRegion));
            AddDisposable(ViewState.ControllerFactory.GetFastMenu(model.Menu.FastMenu));
        }
    }
}
