/*
 * Shows the extra-operations popup for a product return, built on the return model passed in by
 * the caller. Enter creates a child model from that return model and a controller that drives the
 * popup with it. Both are registered for disposal with the state, so they live only while the
 * popup is open.
 */
using System;
using Brarovo.Common.Ui.Mvvm;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
	internal sealed class ReturnProductsAdditionalOperationsPopupState : PopupState
	{
		/// <summary>
		/// Required return model; each Enter derives the popup's own model from it.
		/// </summary>
		private readonly IReturnProductsModel returnProductsModel;

		public ReturnProductsAdditionalOperationsPopupState(IReturnProductsModel returnProductsModel)
		{
			if(returnProductsModel == null)
			{
				throw new ArgumentNullException(nameof(returnProductsModel));
			}

			this.returnProductsModel = returnProductsModel;
		}

		public override View Enter(IPopup popup)
		{
			// The child model is created before the controller because the controller is handed
			// this model along with the popup.
			var additionalOperationsModel = AddDisposable(ModelFactory.GetReturnProductsAdditionalOperations(returnProductsModel));

			AddDisposable(ControllerFactory.GetReturnProductsAdditionalOperations(popup, additionalOperationsModel));

			return GetView<ReturnProductsAdditionalOperationsPopupView>(additionalOperationsModel);
		}
	}
}
