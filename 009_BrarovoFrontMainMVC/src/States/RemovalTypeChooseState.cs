/*
 * Popup for choosing a removal type for order items, shown with the commented choose view. The
 * caller must supply the model; only the controller is created here and handed to AddDisposable.
 * It yields no typed result.
 */
using System;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
	internal sealed class RemovalTypeChooseState : PopupState
	{
		private readonly IRemovalTypeChooseModel removalTypeChooseModel;

		internal RemovalTypeChooseState(IRemovalTypeChooseModel removalTypeChooseModel)
		{
			if (removalTypeChooseModel == null)
			{
				throw new ArgumentNullException("removalTypeChooseModel");
			}
			this.removalTypeChooseModel = removalTypeChooseModel;
		}

		public override View Enter(IPopup popup)
		{
			AddDisposable(ControllerFactory.GetOrderItemsRemovalTypeChoose(removalTypeChooseModel, popup));
			return GetView<CommentedChooseView>(removalTypeChooseModel);
		}
	}
}
