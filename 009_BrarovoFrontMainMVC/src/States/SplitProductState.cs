/*
 * Popup that splits a product, returning a split result on OK and null otherwise. The model is
 * given by the caller. It is registered for disposal in the constructor, so it is released
 * together with the popup's other resources.
 */
using System;
using Brarovo.Common.Ui.Mvvm;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
	internal sealed class SplitProductState : PopupState<ISplitProductResult>
	{
		private readonly ISplitProductModel model;

		public SplitProductState(ISplitProductModel model)
		{
			if(model == null)
			{
				throw new ArgumentNullException(nameof(model));
			}

			// Registering the model at construction means it is disposed even though Enter never
			// creates it.
			this.model = AddDisposable(model);
		}

		public override View Enter(IPopup popup)
		{
			AddDisposable(ViewState.ControllerFactory.GetSplitProduct());
			return ViewState.GetView<SplitProductView>(model);
		}

		protected override ISplitProductResult ConvertResult(object result)
		{
			// GetResult is called only after an OK result, so nothing is read from the model on
			// cancel.
			return IsDialogResultOk(result) ? model.GetResult() : null;
		}
	}
}
