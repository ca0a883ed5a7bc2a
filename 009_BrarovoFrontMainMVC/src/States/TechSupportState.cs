/*
 * Technical support popup. It creates the support model and registers a keyboard controller for
 * it. The popup returns no typed result.
 */
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
	internal sealed class TechSupportState : PopupState
	{
		public override View Enter(IPopup popup)
		{
			ITechSupportModel techSupportModel = AddDisposable(ViewState.ModelFactory.GetTechSupport());

			// Registered as the keyboard controller rather than through AddDisposable.
			RegisterKeyboardController(ViewState.ControllerFactory.GetTechSupport(techSupportModel, popup));
			return ViewState.GetView<TechSupportView>(techSupportModel);
		}
	}
}
