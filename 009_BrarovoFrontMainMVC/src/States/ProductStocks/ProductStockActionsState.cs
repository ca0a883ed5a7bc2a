/*
 * Opens a popup of actions on a product's stock. Enter derives a stock-actions model from the
 * given product stock model and keeps it as a disposable. It then wires a keyboard controller to
 * the popup and that model, and returns a ProductStockActionsView bound to the model.
 */
using System;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.ProductStocks;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views.ProductStocks;

namespace Brarovo.Front.Main.MVC.States.ProductStocks
{
    /// <summary>
    /// Всплывающее окно действий с изменением запасов товара.
    /// </summary>
    internal sealed class ProductStockActionsState : PopupState
    {
        /// <summary>
        /// Модель товара.
        /// </summary>
        private readonly IProductStockModel productStockModel;

        internal ProductStockActionsState(IProductStockModel productStockModel)
        {
            // A null product stock model is rejected here, because Enter passes it straight to the
            // model factory.
            if (productStockModel == null)
            {
                throw new ArgumentNullException("productStockModel");
            }
            this.productStockModel = productStockModel;
        }

        /// <inheritdoc />
        public override View Enter(IPopup popup)
        {
            var model = AddDisposable(ViewState.ModelFactory.GetProductStockActions(productStockModel));

            RegisterKeyboardController(ViewState.ControllerFactory.GetProductStockActions(popup, model));
            
            return ViewState.GetView<ProductStockActionsView>(model);
        }
    }
}
