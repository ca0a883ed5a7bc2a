/*
 * Shows the popup in which a commodity mark is scanned or edited for an order item, a correction
 * cheque item or a returned product, and hands back the mark state, mark info and scanned codes.
 * Each constructor gets the edit model from the model factory for its own source, and only the
 * first one stores a product tree filter. Enter picks a barcode search scope from the licensed
 * regional features. It then either creates a new barcode search controller or retargets the one
 * passed in, and BeforeExit puts that controller's product delegate and scope back. ConvertResult
 * maps the popup's dialog result to the tuple.
 */
using System;
using System.Collections.Generic;
using Brarovo.CashServer.Services.CommodityMark;
using Brarovo.CashServer.Services.Data;
using Brarovo.CashServer.Services.Data.Orders;
using Brarovo.Data;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Hardware.CashRegisters;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Products;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Products.Menus;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Controllers.Interfaces;
using Brarovo.Front.Views;
using Tuple = System.ValueTuple<
    Brarovo.CashServer.Services.Data.CommodityMarkState,
    Brarovo.CashServer.Services.Data.ICommodityMarkInfo,
    System.Collections.Generic.List<string>>;
using TuplePart = Brarovo.CashServer.Services.Data.CommodityMarkState;

namespace Brarovo.Front.Main.MVC.States
{
    /// <summary>
    /// The popup result is a value tuple of (mark state, mark info, codes); every path that does
    /// not end in a mark returns NotSet with both references null.
    /// </summary>
    internal sealed class CommodityMarkEditState : PopupState<Tuple>
    {
        private readonly ICommodityMarkEditModel model;
        private readonly IProductTreeFilter productTreeFilter;
        private readonly IBarcodeProductSearchController barcodeProductSearchController;
        /// <summary>
        /// The caller's product source delegate, saved in Enter so that BeforeExit can restore it;
        /// it stays null when no controller was passed in.
        /// </summary>
        private Func<IEnumerable<IProductModel>> prevGetOrderFilteredProducts;
        /// <summary>
        /// The caller's search scope, saved at the same time for the same restore.
        /// </summary>
        private BarcodeProductSearchScope prevSearchScope;


        /// <summary>
        /// Order-entry variant and the only constructor that keeps a product tree filter, so only
        /// here does Enter narrow barcode search to the filter's nested products; isSingleScanMode
        /// defaults to true and both mark counts to 0, and all of them go to the model factory
        /// unchanged.
        /// </summary>
        public CommodityMarkEditState(
            IBaseOrder order,
            IDishOrderEntry dishOrderEntry,
            IProductOrderItem parentOrderItem,
            bool canBeIgnored,
            bool isDeleteMark,
            IProductTreeFilter productTreeFilter,
            IReadOnlyCollection<string> intermediateMarkBarcodes,
            IBarcodeProductSearchController barcodeProductSearchController,
            bool isSingleScanMode = true,
            int minMarksCount = 0,
            int maxMarksCount = 0)
        {
            model = AddDisposable(
                ViewState.ModelFactory.GetCommodityMarkEditModel(
                    order,
                    dishOrderEntry,
                    parentOrderItem,
                    canBeIgnored,
                    isDeleteMark,
                    intermediateMarkBarcodes,
                    isSingleScanMode,
                    minMarksCount,
                    maxMarksCount));
            this.productTreeFilter = productTreeFilter;
            this.barcodeProductSearchController = barcodeProductSearchController;
        }


        /// <summary>
        /// Correction-cheque variant; productTreeFilter stays null, so an injected search
        /// controller keeps its own product source.
        /// </summary>
        public CommodityMarkEditState(
            ICorrectionChequeItemModel correctionChequeItemModel,
            IBarcodeProductSearchController barcodeProductSearchController,
            IReadOnlyList<ICorrectionChequeItemModel> correctionChequeItems = null,
            bool isDeleteMark = false,
            int minMarksCount = 0,
            int maxMarksCount = 0)
        {
            model = AddDisposable(
                ViewState.ModelFactory.GetCommodityMarkEditModel(
                    correctionChequeItemModel,
                    correctionChequeItems,
                    isDeleteMark,
                    minMarksCount,
                    maxMarksCount));
            this.barcodeProductSearchController = barcodeProductSearchController;
        }

        /// <summary>
        /// Return variant built from a closed order and the returned product; there is no filter,
        /// so searched products stay as the caller set them.
        /// </summary>
        public CommodityMarkEditState(
            IClosedOrderBaseModel order,
            IProduct returnProduct,
            IBarcodeProductSearchController barcodeProductSearchController)
        {
            model = AddDisposable(
                ViewState.ModelFactory.GetCommodityMarkEditModel(
                    order,
                    returnProduct));

            this.barcodeProductSearchController = barcodeProductSearchController;
        }
        
        public override View Enter(IPopup popup)
        {
            // The scope starts as Default; if both regional features are allowed, the Ukrainian
            // one wins because it is tested first.
            var scope = BarcodeProductSearchScope.Default;
            if (ViewState.Services.License.IsRegionalFeatureAllowed(RegionalFeatureId.ENFORCE_UKRAINE_FISCALIZATION))
            {
                scope = BarcodeProductSearchScope.FicalizatedUkrainian;
            }
            else if (ViewState.Services.License.IsRegionalFeatureAllowed(RegionalFeatureId.ENFORCE_BELARUS_FISCALIZATION))
            {
                scope = BarcodeProductSearchScope.FicalizatedBelarusian;
            }

            // Without an injected controller, a new one is created with the filter and scope and
            // registered through AddDisposable, and nothing is saved for BeforeExit to restore.
            if (barcodeProductSearchController == null)
                AddDisposable(ViewState.ControllerFactory.GetBarcodeProductSearch(productTreeFilter, scope));
            else
            {
                // The current delegate and scope are captured before they are overwritten, and
                // BeforeExit writes these exact values back, so this capture must come before the
                // assignments below.
                prevGetOrderFilteredProducts = barcodeProductSearchController.GetFilteredProducts;
                prevSearchScope = barcodeProductSearchController.SearchScope;
                // The lambda reads productTreeFilter on each search. In the constructors that
                // leave the filter null, the caller's delegate is kept instead.
                barcodeProductSearchController.GetFilteredProducts = productTreeFilter == null
                    ? prevGetOrderFilteredProducts
                    : () => productTreeFilter.FilteredNestedProductsWithoutDishGroup;
                barcodeProductSearchController.SearchScope = scope;
            }

            // The edit controller gets the model, the popup and the state's input events; a
            // separate keyboard controller is registered for key input on the same model.
            AddDisposable(ViewState.ControllerFactory.GetCommodityMarkEdit(model, popup, InputEvents));
            RegisterKeyboardController(ViewState.ControllerFactory.GetCommodityMarkKeyboard(popup, model));
            return ViewState.GetView<CommodityMarkEditView>(model);
        }

        protected override void BeforeExit()
        {
            // Only an injected controller was changed in Enter, so only it needs restoring.
            if (barcodeProductSearchController == null)
                return;

            barcodeProductSearchController.GetFilteredProducts = prevGetOrderFilteredProducts;
            barcodeProductSearchController.SearchScope = prevSearchScope;
        }

        protected override Tuple ConvertResult(object result)
        {
            // Any result that is not a DialogResult, null included, is treated like a cancel.
            if (!(result is Front.Common.MessageBox.DialogResult))
                return new Tuple(TuplePart.NotSet, null, null);

            var dialogResult = (Front.Common.MessageBox.DialogResult)result;
            switch (dialogResult)
            {
                // Checked yields Marked and SendBarcode yields IntermediateMark, both carrying the
                // model's current mark info and codes; Cancel and any other value give NotSet with
                // nulls.
                case Front.Common.MessageBox.DialogResult.Checked:
                    return new Tuple(TuplePart.Marked, model.CommodityMarkInfo, model.Codes);
                case Front.Common.MessageBox.DialogResult.Cancel:
                    return new Tuple(TuplePart.NotSet, null, null);
                case Front.Common.MessageBox.DialogResult.SendBarcode:
                    return new Tuple(TuplePart.IntermediateMark, model.CommodityMarkInfo, model.Codes);
                default:
                    return new Tuple(TuplePart.NotSet, null, null);
            }
        }
    }
}
