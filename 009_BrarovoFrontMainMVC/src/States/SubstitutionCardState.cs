/*
 * Screen for the card-substitution wizard. Enter builds the model and controller, resets the
 * controller and suspends key-removed events. AfterEnter resets the view and finishes controller
 * setup. Exit performs the base cleanup and then resumes the key-removed events through the UI
 * dispatcher.
 */
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Controllers.Interfaces;
using Brarovo.Front.Views;
using System;
using Brarovo.Framework.Common;

namespace Brarovo.Front.Main.MVC.States
{
	internal sealed class SubstitutionCardState : ScreenState
	{
		private ISubstitutionCardController controller;
		/// <summary>
		/// Not registered with AddDisposable. Exit disposes it explicitly instead.
		/// </summary>
		private IDisposable keyRemovedSubscription;

		protected override bool BeforeEnterOverride(IScreenState oldState, bool navigatingBackward)
		{
			return true;
		}

		public override void Enter()
		{
			var model = ViewState.ModelFactory.GetSubstitutionCard();
			controller = AddDisposable(ViewState.ControllerFactory.GetSubstitutionCard(model, InputEvents));
			// The reset happens before the view is created, so the view binds to a freshly reset
			// controller.
			controller.Reset();
			keyRemovedSubscription = ViewState.Services.KeyLockProcessor.SuspendKeyRemovedEvents();
			View = ViewState.ViewFactory.GetView<SubstitutionCardWizardView>(model);
		}

		public override void AfterEnter()
		{
			base.AfterEnter();
			((SubstitutionCardWizardView)View).ResetView();
			// Called after the view reset, so the controller sees the view in its reset state.
			controller.AfterInitialize();
		}

		public override void Exit(IScreenState screenState)
		{
			base.Exit(screenState);
			// Disposal runs asynchronously on the UI dispatcher, after the base exit has released
			// the other resources.
			UiDispatcher.ExecuteAsync(() => keyRemovedSubscription.Dispose());
		}
	}
}
