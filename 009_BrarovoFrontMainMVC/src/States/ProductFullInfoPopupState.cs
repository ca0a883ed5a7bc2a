/*
 * Popup showing full product info, built either from an order item model or directly from a
 * product. Enter uses the product path whenever a product is known and otherwise builds the model
 * from the order item.
 */
using System;
using System.Collections.Generic;
using Brarovo.CashServer.Services.Data;
using Brarovo.Framework.Attributes.JetBrains;
using Brarovo.Front.Common.Ui;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.Attributes;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Controllers.Interfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
	internal sealed class ProductFullInfoPopupState : PopupState
	{
		private readonly Guid productId;
		private readonly IOrderItemModel orderItemModel;
		private IEnumerable<IAllergenGroup> allergenGroups;
		private readonly IProduct currentProduct;
		private readonly IProductSize selectedProductSize;

		public ProductFullInfoPopupState(IOrderItemModel orderItemModel)
		{
			// For product order items, the cooking item's size is kept and later passed to the
			// model. Other order items leave it null.
			var orderItemCookingModel = orderItemModel as IOrderItemProductModel;
			if (orderItemCookingModel != null)
			{
				selectedProductSize = orderItemCookingModel.CookingItem.ProductSize;
			}
			
			// An order item that does not implement IHasProduct leaves currentProduct null, which
			// sends Enter down the order-item branch.
			currentProduct = (orderItemModel as IHasProduct)?.Product;
			this.orderItemModel = orderItemModel;
		}
		public ProductFullInfoPopupState([NotNull]IProduct product, IEnumerable<IAllergenGroup> allergenGroups) : this(product)
		{
			this.allergenGroups = allergenGroups;
		}

		public ProductFullInfoPopupState([NotNull] IProduct product )
		{
			currentProduct = product;
			productId = currentProduct.Id;
		}

		[NoView]
		public override View Enter(IPopup popup)
		{
			// The product branch adds the product's assembly chart. selectedProductSize is null
			// here when one of the product constructors was used.
			return currentProduct == null
				? GetView<ProductFullInfoView>(
					AddDisposable(ModelFactory.GetProductFullInfoModel(orderItemModel)))
				: GetView<ProductFullInfoView>(
					AddDisposable(
						ModelFactory.GetProductFullInfoModel(currentProduct, 
							ControllerFactory
								.GetProductAssemblyChartOperations()
								.GetAssemblyChartFor(currentProduct, false),
							selectedProductSize)));
		}
	}
}
