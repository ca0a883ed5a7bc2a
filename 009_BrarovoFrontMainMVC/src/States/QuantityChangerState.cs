/*
 * Popup for editing quantities. The controller gets the popup and model and is registered as the
 * keyboard controller. On OK the result is the quantities of the model's items; otherwise it is
 * null.
 */
using System.Collections.Generic;
using System.Linq;
using Brarovo.Framework.Attributes.JetBrains;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.QuantityChanger;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
    [PublicAPI]
    internal sealed class QuantityChangerState : PopupState<IReadOnlyCollection<int>>
	{
		private readonly IQuantityChangerModel model;

		public QuantityChangerState(IQuantityChangerModel model)
		{
			this.model = model;
		}

		public override View Enter(IPopup popup)
		{
			RegisterKeyboardController(ControllerFactory.GetQuantityChanger(popup, model));
			return GetView<QuantityChangerView>(model);
		}

		protected override IReadOnlyCollection<int> ConvertResult(object result)
		{
			// Item order is kept. Example: quantities 2, 1 and 3 give the list 2, 1, 3 after OK.
			return IsDialogResultOk(result) ? model.Items.Select(i => i.Quantity).ToList() : null;
		}
	}
}
