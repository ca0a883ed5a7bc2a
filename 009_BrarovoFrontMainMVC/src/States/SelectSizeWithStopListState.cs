/*
 * Popup for choosing a product size from a chooser model, where stop-list information is shown. A
 * chooser controller drives the popup. On OK the base size of the selected item is returned, and
 * otherwise the result is null.
 */
using System;
using Brarovo.CashServer.Services.Data;
using Brarovo.Common.Ui.Mvvm;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Buttons;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Products;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Controllers.Interfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
	internal sealed class SelectSizeWithStopListState : PopupState<IProductSize>
	{
		private readonly IChooserModel<IProductSizeModel> productSizeModel;

		public SelectSizeWithStopListState(IChooserModel<IProductSizeModel> productSizeModel)
		{
			// The chooser model is required because both the controller and ConvertResult depend
			// on it.
			if(productSizeModel == null)
			{
				throw new ArgumentNullException(nameof(productSizeModel));
			}
			this.productSizeModel = productSizeModel;
		}

		public override View Enter(IPopup popup)
		{
			AddDisposable(ViewState.ControllerFactory.GetChooser(popup, productSizeModel));
			return ViewState.GetView<ProductSizeChooserView>(productSizeModel);
		}

		protected override IProductSize ConvertResult(object result)
		{
			if(!IsDialogResultOk(result))
			{
				return null;
			}
			// Assumes a selected item exists after OK, and reads its base size through the wrapped
			// Object.
			return productSizeModel.SelectedItem.Object.BaseSize;
		}
	}
}
