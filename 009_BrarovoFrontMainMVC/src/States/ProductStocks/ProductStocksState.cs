/*
 * Full screen showing product stocks, which reports the license module ids it depends on through
 * ILicensableState. Enter first keeps the token returned by suspending new-message notifications
 * among the state's disposables. It then creates the stock list model with its keyboard
 * controller, adds a price provider and an assembly-chart controller, assigns the view, and turns
 * off going back.
 */
using System;
using System.Collections.Generic;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.ProductStocks;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Products.Menus;

namespace Brarovo.Front.Main.MVC.States.ProductStocks
{
    /// <summary>
    /// Экран остатков товаров.
    /// </summary>
    internal sealed class ProductStocksState : ScreenState, ILicensableState
    {
        /// <inheritdoc />
        public ProductStocksState() : base(null) {}

        protected override Boolean BeforeEnterOverride(IScreenState oldState, Boolean navigatingBackward)
        {
            // Entry is allowed unconditionally, whatever the previous state or navigation
            // direction.
            return true;
        }

        /// <inheritdoc />
        public override void Enter()
        {
            AddDisposable(ViewState.ModelFactory.NewMessages.SuspendNotifications());

            var productStocksModel = AddDisposable(ViewState.ModelFactory.GetProductStocks());
            RegisterKeyboardController(ViewState.ControllerFactory.GetProductStocks(productStocksModel));

            var productPriceProvider = AddDisposable(ViewState.ModelFactory.GetProductPriceProvider());
            AddDisposable(ViewState.ControllerFactory.GetProductAssemblyChart(productPriceProvider));
            
            View = ViewState.ViewFactory.GetView<Views.ProductStocks.ProductStocksView>(productStocksModel);
            DisableGoBack();
        }

        /// <summary>
        /// Список ид требующихся модулей для работы этого состояния.
        /// </summary>
        public IEnumerable<Int32> LicenseModuleIds
        {
            // An iterator that yields exactly one id, 1800, each time it is enumerated.
            get { yield return 1800; }
        }
    }
}
