/*
 * Shows an assembly chart detail popup for a product model that the caller passes in, rather than
 * one created by a factory, and reports a bool result. Enter binds the view to that model,
 * registers a keyboard controller for the popup, and resets the view before returning it.
 */
using System;
using Brarovo.Front.Common.MessageBox;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.ProductAssemblyChart;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views.ProductAssemblyChart;

namespace Brarovo.Front.Main.MVC.States.ProductAssemblyChart
{
    /// <summary>
    /// Всплывающее окно детализации сборочного чертежа.
    /// </summary>
    internal sealed class ProductAssemblyChartState : PopupState<Boolean>
    {
        /// <summary>
        /// Модель товара со сборочным чертежом.
        /// </summary>
        private readonly IContainingProductAssemblyChartsModel productModel;

        /// <summary>
        /// Конструктор.
        /// </summary>
        internal ProductAssemblyChartState(IContainingProductAssemblyChartsModel productModel)
        {
            if (productModel == null)
            {
                throw new ArgumentNullException("productModel");
            }

            this.productModel = productModel;
        }

        /// <inheritdoc />
        public override View Enter(IPopup popup)
        {
            var view = ViewState.GetView<ProductAssemblyChartView>(productModel);

            RegisterKeyboardController(ViewState.ControllerFactory.GetAssemblyChartDetailsController(popup, productModel));

            view.Reset();

            return view;
        }

        protected override Boolean ConvertResult(object result)
        {
            // Returns true only when the result is a boxed MessageBoxButtons equal to OkCancel.
            // Null, any other enum value, or an object of any other type gives false.
            return result is MessageBoxButtons && (MessageBoxButtons) result == MessageBoxButtons.OkCancel;
        }
    }
}
