/*
 * Opens a popup that searches a fixed product list by typed text and converts the popup's outcome
 * into a ProductSearchResult. The constructor stores the inputs, and Enter uses them to build a
 * string search model over the products. Enter also registers a keyboard controller and an async
 * search controller on that model and returns the matching view. A static, lazily built search
 * algorithm is shared by every instance. Each match is wrapped with its price by
 * CreateSearchResult, which the model factory calls back.
 */
using System;
using System.Collections.Generic;

using Brarovo.CashServer.Services.Data;
using Brarovo.CashServer.Services.Search;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Search;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Products;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Products.Menus;
using Brarovo.Front.Controllers.Interfaces;
using Brarovo.Front.Views;
using Brarovo.Framework.Common;
using Brarovo.Framework.Common.ObjectPaths;
using Brarovo.Framework.Common.Search;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Localization.Resources;

namespace Brarovo.Front.Main.MVC.States.SearchStates
{
    internal sealed class AdvancedProductSearchState : PopupState<ProductSearchResult>
    {
        #region Implementation

        /// <summary>
        /// Checked for null in the constructor and searched as given; entries are not copied or
        /// filtered here.
        /// </summary>
        private readonly IReadOnlyCollection<IProductModel> products;
        private readonly IProductPriceProvider productPriceProvider;
        /// <summary>
        /// May be null; it is written into the model's SearchString unchanged when the popup opens.
        /// </summary>
        private readonly string initialSearchString;
        private readonly bool isVisibleSimpleSearchButton;
        /// <summary>
        /// Optional, defaulting to null, and handed to the model factory as its last argument
        /// without being called here.
        /// </summary>
        private readonly Func<IProductModel, bool> selectProductFunc;

        #endregion

        #region State implementation

        /// <summary>
        /// Only products and productPriceProvider are checked for null; every other argument is
        /// stored as passed.
        /// </summary>
        public AdvancedProductSearchState(IReadOnlyCollection<IProductModel> products, IProductPriceProvider productPriceProvider, string initialSearchString, bool isVisibleSimpleSearchButton = true, Func<IProductModel, bool> selectProductFunc = null)
        {
            if (products == null)
            {
                throw new ArgumentNullException("products");
            }
            if (productPriceProvider == null)
            {
                throw new ArgumentNullException("productPriceProvider");
            }

            this.products = products;
            this.productPriceProvider = productPriceProvider;
            this.initialSearchString = initialSearchString;
            this.isVisibleSimpleSearchButton = isVisibleSimpleSearchButton;
            this.selectProductFunc = selectProductFunc;
        }

        #region Overrides of PopupState<ProductSearchResult>

        public override View Enter(IPopup popup)
        {
            // AddDisposable returns the model it registers, so the same instance is configured
            // below and passed to both controllers and the view.
            var model = this.AddDisposable(
                ViewState.ModelFactory.GetStringSearch(
                    products,
                    ProductSearchAlgorithm.Value,
                    true,
                    false,
                    _ => string.Empty,
                    CreateSearchResult,
                    ProductSearchResources.ProductSearching,
                    null,
                    null,
                    false,
                    false,
                    false,
                    isVisibleSimpleSearchButton,
                    true,
                    null,
                    selectProductFunc));

            // The initial text goes into the model before either controller is created and before
            // Init is called on the async search controller.
            model.SearchString = initialSearchString;

            RegisterKeyboardController(ViewState.ControllerFactory.GetAdvancedProductSearch(popup, model));
            // SearchCustomersType.Product is passed so the async search controller is created for
            // product searches; Init runs right after creation.
            this.AddDisposable(ViewState.ControllerFactory.GetAsyncStringSearch(model, popup, SearchCustomersType.Product)).Init();

            return ViewState.GetView<AdvancedProductSearchView>(model);
        }

        #region Overrides of PopupState

        protected override ProductSearchResult ConvertResult(object result)
        {
            // ProductSearchResult is a value type, so `as ProductSearchResult?` yields null for a
            // null result or any other type, and both cases become ProductSearchResult.Cancel.
            return result as ProductSearchResult? ?? ProductSearchResult.Cancel;
        }

        #endregion

        #endregion

        /// <summary>
        /// Invoked for each match; it looks up the price of the match's BaseProduct and builds the
        /// row from that price and the match.
        /// </summary>
        private StringSearchModel<IProductModel> CreateSearchResult(SearchMatches<IProductModel> matches)
        {
            return new ProductStringSearchModel(matches, productPriceProvider.GetPrice(matches.Object.BaseProduct));
        }

        #endregion

        #region static

        /// <summary>
        /// Static, so one LazyObject serves all instances; CreateSearcherAlgorithm is its factory,
        /// and Enter reads the algorithm through Value.
        /// </summary>
        private static readonly LazyObject<SearchAlgorithm<IProductModel>> ProductSearchAlgorithm =
            new LazyObject<SearchAlgorithm<IProductModel>>(CreateSearcherAlgorithm);

        #region private

        /// <summary>
        /// Name, LocalizedName, fast code and category name use StartsWith, product number needs an
        /// exact match, and barcodes (keyed by each pair's First) use StartsWith with IgnoreCase.
        /// Every property except the two names also supplies a resource template. The chain ends
        /// with Freeze, and the frozen algorithm is returned.
        /// </summary>
        private static SearchAlgorithm<IProductModel> CreateSearcherAlgorithm()
        {
            return new SearchAlgorithm<IProductModel>()
                .AddProperty(o => o.Name, PropertySearchMode.StartsWith)
                .AddProperty(o => o.LocalizedName, PropertySearchMode.StartsWith)
                .AddProperty(o => o.BaseProduct.FastCode, PropertySearchMode.StartsWith, ProductSearchResources.FoundByFastCodeTemplate)
                .AddProperty(o => o.BaseProduct.Num, PropertySearchMode.Exactly, ProductSearchResources.FoundByNumberTemplate)
                .AddProperty(o => o.BaseProduct.CategoryName, PropertySearchMode.StartsWith, ProductSearchResources.FoundByCategoryName)
                .AddProperty(o => o.BaseProduct.Barcodes, pair => pair.First, null, PropertySearchMode.StartsWith | PropertySearchMode.IgnoreCase, ProductSearchResources.FoundByBarCodeTemplate)
                .Freeze();
        }

        #endregion

        #endregion
    }
}
