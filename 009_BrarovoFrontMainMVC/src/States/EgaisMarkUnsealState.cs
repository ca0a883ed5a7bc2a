/*
 * Shows the EGAIS mark unseal popup and wires barcode product search to it. When no search
 * controller is supplied, Enter creates one on the model's filter with a fixed alcohol and e-mark
 * scope. When one is supplied, Enter saves its product provider and scope and replaces them with a
 * provider that looks products up by the model's codes, using the same fixed scope. Exit puts the
 * saved values back. Enter must therefore run before Exit, or Exit would restore unset fields.
 */
using System;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Products;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Controllers.Interfaces;
using Brarovo.Front.Views;
using Brarovo.Front.Common.Ui.MvcFramework;

namespace Brarovo.Front.Main.MVC.States
{
    internal sealed class EgaisMarkUnsealState : PopupState
    {
        private readonly IEgaisMarkUnsealModel model;
        private readonly IBarcodeProductSearchController barcodeProductSearchController;
        /// <summary>
        /// Keeps the supplied controller's original provider between Enter and Exit so it can be
        /// restored.
        /// </summary>
        private Func<System.Collections.Generic.IEnumerable<IProductModel>> getOrderFilteredProducts;
        private BarcodeProductSearchScope searchScope;

        public EgaisMarkUnsealState(IBarcodeProductSearchController barcodeProductSearchController)
        {
            model = AddDisposable(ViewState.ModelFactory.GetEgaisMarkUnsealModel());
            this.barcodeProductSearchController = barcodeProductSearchController;
        }

        public override View Enter(IPopup popup)
        {
            if(barcodeProductSearchController == null)
                AddDisposable(ViewState.ControllerFactory.GetBarcodeProductSearch(
                    model.Filter,
                    BarcodeProductSearchScope.ProductsWithAlcoholProperty | BarcodeProductSearchScope.ProductsWithEMarkChecking | BarcodeProductSearchScope.Alcohol | BarcodeProductSearchScope.EMarkChecking));
            else
            {
                getOrderFilteredProducts = barcodeProductSearchController.GetFilteredProducts;
                searchScope = barcodeProductSearchController.SearchScope;
                // The provider looks up alcohol and products by the marks in model.Codes and casts
                // each match's Product to IProductModel; with no codes it returns null rather than
                // an empty list.
                barcodeProductSearchController.GetFilteredProducts = () => model.HasCodes
                    ? ViewState.Services.GetAlcoholAndProductsByEMarks(
                            model.Codes, false, false, true)
                        .ConvertAll(t => t.Product as IProductModel)
                    : null;
                barcodeProductSearchController.SearchScope = BarcodeProductSearchScope.ProductsWithAlcoholProperty |
                                                             BarcodeProductSearchScope.ProductsWithEMarkChecking |
                                                             BarcodeProductSearchScope.Alcohol |
                                                             BarcodeProductSearchScope.EMarkChecking;
            }

            AddDisposable(ViewState.ControllerFactory.GetEgaisMarkUnsealController(model, InputEvents, popup));

            return ViewState.GetView<EgaisMarkUnsealView>(model);
        }

        #region Core.PopupState
        /// <summary>
        /// Restoring before base.Exit hands the shared search controller back with its original
        /// provider and scope once this popup closes.
        /// </summary>
        protected internal override void Exit(object result)
        {
            if (barcodeProductSearchController != null)
            {
                barcodeProductSearchController.GetFilteredProducts = getOrderFilteredProducts;
                barcodeProductSearchController.SearchScope = searchScope;
            }
            base.Exit(result);
        }
        #endregion
    }
}
