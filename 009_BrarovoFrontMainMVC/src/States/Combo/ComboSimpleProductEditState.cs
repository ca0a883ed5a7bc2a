/*
 * Combo step that attaches a simple-product edit controller to the given model and releases it
 * through the base class on Dispose.
 */
using System;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Combos;
using Brarovo.Front.Controllers.Core;

namespace Brarovo.Front.Main.MVC.States.Combo {
	/// <summary>
	/// Состояние редактирования вариантов для DishSet-группы - комбо блюда
	/// </summary>
	internal sealed class ComboSimpleProductEditState : BaseComboStepState {
		public ComboSimpleProductEditState(IComboSimpleProductEditModel model) {
			if (model == null)
				throw new ArgumentNullException("model");

			AddDisposable(Controller.Controllers.GetComboSimpleProductEdit(model));
		}
	}
}
