/*
 * Final screen shown during shutdown. It builds the shutdown model and its controller. Entry is
 * never refused, and ScreenState.BeforeEnter blocks any state from being entered after this one.
 */
using Brarovo.Common.Ui.Mvvm;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
	internal sealed class ShutdownScreenState : ScreenState
	{
		protected override bool BeforeEnterOverride(IScreenState oldState, bool navigatingBackward)
		{
			return true;
		}

		public override void Enter()
		{
			var model = AddDisposable(ViewState.ModelFactory.GetShutdownScreen());
			AddDisposable(ViewState.ControllerFactory.GetShutdownScreen(model));
			View = ViewState.ViewFactory.GetView<ShutdownScreenView>(model);
		}

		/// <summary>
		/// Overrides the base method to suppress its unknown-screen notification.
		/// </summary>
		public override void NotifyScreenChanged()
		{
			// Объявление события глобальным API не имеет смысла, так как оболочка сама отключится.
		}
	}
}
