/*
 * Popup state for the combo package dialog: Enter creates the combo edit controller and returns a
 * ComboEditView bound to its model, and ConvertResult turns the popup's raw result into an
 * optional pair of order builders.
 */
using System;
using Brarovo.CashServer.Services.EntityBuilders.Orders;
using Brarovo.Framework.Common;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Combos;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Products.Menus;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;
using DialogResult = Brarovo.Front.Common.MessageBox.DialogResult;

namespace Brarovo.Front.Main.MVC.States.Combo {
	/// <summary>
	/// Состояние для диалога комбопакета
	/// </summary>
	internal sealed class ComboEditState : PopupState<Pair<IOrderComboBuilder, IBaseOrderBuilder>?> {
		// параметры
		private readonly BaseComboInputParams args;
		private readonly IProductTreeFilter productFilter;

		public ComboEditState(BaseComboInputParams args, IProductTreeFilter productFilter) {
			if (args == null)
				throw new ArgumentNullException("args");
			if (productFilter == null)
				throw new ArgumentNullException("productFilter");

			this.args = args;
			this.productFilter = productFilter;
		}

		public override View Enter(IPopup popup) {
			// The controller is registered for disposal with the state, so it lives only as long
			// as the popup state does.
			var controller = AddDisposable(ViewState.ControllerFactory.GetComboEdit(args, productFilter, popup));
			return ViewState.GetView<ComboEditView>(controller.Model);
		}

		/// <summary>
		/// A DialogResult, such as a closed or cancelled dialog, yields null. A null result also
		/// yields null, and a boxed pair is unboxed. A result of any other type throws
		/// InvalidCastException.
		/// </summary>
		protected override Pair<IOrderComboBuilder, IBaseOrderBuilder>? ConvertResult(object result) {
			return result is DialogResult ? null : (Pair<IOrderComboBuilder, IBaseOrderBuilder>?)result;
		}
	}
}
