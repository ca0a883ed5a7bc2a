/*
 * Edits one compound-product group of a combo: the constructor creates a compound order item
 * editor and publishes its model on the combo model. The editor is configured by the Either
 * argument, the product filter, the order, the popup and restrictions built from the group
 * specification. Dispose releases the editor and removes its model from the combo model.
 */
using System;
using Brarovo.CashServer.Services.Data.Orders;
using Brarovo.Framework.Common;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.CompoundOrderItems;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Combos;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Products.Menus;
using Brarovo.Front.Controllers.Core;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.CashServer.Services;

namespace Brarovo.Front.Main.MVC.States.Combo {
	/// <summary>
	/// Состояние DishSet-группы - комбо блюда
	/// </summary>
	internal sealed class ComboCompoundProductEditState : BaseComboStepState {
		// модель состояния
		private readonly IComboCompoundProductEditModel model;

		/// <summary>
		/// Only model, args and productFilter are null-checked; order and popup are passed to the
		/// controller factory as given.
		/// </summary>
		public ComboCompoundProductEditState(IComboCompoundProductEditModel model, Either<ICompoundOrderItem, CompoundItemCreateParams> args, IProductTreeFilter productFilter, IBaseOrder order, IPopup popup) {
			if (model == null)
				throw new ArgumentNullException("model");
			if (args == null)
				throw new ArgumentNullException("args");
			if (productFilter == null)
				throw new ArgumentNullException("productFilter");

			this.model = model;

			var controller = AddDisposable(Controller.Controllers.GetCompoundOrderItemEdit(
				args,
				productFilter,
				order,
				popup,
				new ComboGroupResrictions(model.GroupSpecification)
			));

			// Publishing the controller's model lets the combo model expose the nested editor
			// while this step is alive.
			model.CompoundEditModel = controller.Model;
		}

		public override void Dispose() {
			// The controller is disposed first and the reference is cleared afterwards.
			base.Dispose();
			model.CompoundEditModel = null;
		}
	}
}
