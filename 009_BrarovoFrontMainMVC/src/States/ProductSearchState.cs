/*
 * Product search popup whose result is a ProductSearchResult. Enter creates the search model first
 * and then the controllers that use it, and optionally adds barcode lookup. It registers the
 * search controller for keyboard input. A popup closed with any other value yields Cancel.
 */
using System;
using System.Collections.Generic;
using Brarovo.Front.Common.MessageBox;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Products;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Products.Menus;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Controllers.Interfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
	internal sealed class ProductSearchState : PopupState<ProductSearchResult>
	{
		private readonly IReadOnlyCollection<IProductModel> products;
		private readonly IProductPriceProvider productPriceProvider;
		private IProductSearchModel model;
		private readonly bool needBarcodeProductSearch;
		private readonly Func<IProductModel, bool> selectProductFunc;

		/// <summary>
		/// products and productPriceProvider are required. selectProductFunc may stay null and is
		/// forwarded to the model factory as is.
		/// </summary>
		public ProductSearchState(IReadOnlyCollection<IProductModel> products, IProductPriceProvider productPriceProvider, bool needBarcodeProductSearch = false, Func<IProductModel, bool> selectProductFunc = null)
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
			this.needBarcodeProductSearch = needBarcodeProductSearch;
			this.selectProductFunc = selectProductFunc;
		}

		public override View Enter(IPopup popup)
		{
			model = AddDisposable(ModelFactory.GetProductSearch(products, productPriceProvider, false, selectProductFunc));
			// Barcode search is set up only when requested, with a scope that combines plain
			// products and menu products.
			if (needBarcodeProductSearch)
			{
				AddDisposable(ControllerFactory.GetBarcodeProductSearch(products, BarcodeProductSearchScope.Products | BarcodeProductSearchScope.UseMenuProducts));
			}

			// The same controller is registered for disposal and as the keyboard controller. It
			// receives the model, InputEvents and the popup.
			IKeyboardController keyboardController = ControllerFactory.GetProductSearch(model, InputEvents, popup);
			AddDisposable(keyboardController);
			RegisterKeyboardController(keyboardController);
            AddDisposable(ModelFactory.AllProducts.TrackProductBatchesExpirationInfo());
			return GetView<ProductSearchView>(model);
		}

		protected override ProductSearchResult ConvertResult(object result)
		{
			// Using as with a nullable turns null, or a value of any other type, into an empty
			// value, which maps to Cancel.
			var searchResult = result as ProductSearchResult?;
			if (!searchResult.HasValue)
			{
				return ProductSearchResult.Cancel;
			}
			return searchResult.GetValueOrDefault();
		}
	}
}
