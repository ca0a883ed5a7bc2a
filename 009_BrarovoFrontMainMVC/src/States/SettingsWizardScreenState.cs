/*
 * Multi-step settings wizard shown as a popup. Enter loads every step's model from the settings
 * object, builds the wizard model with the steps and the cancel option, and attaches its
 * controller. Steps are written back to the settings object only when the wizard ends with OK. Any
 * other result leaves the settings untouched by this code.
 */
using System.Collections.Generic;
using Brarovo.CashServer.Services.Data.Settings;
using Brarovo.Common.Ui.Mvvm;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Settings;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views.Settings;

namespace Brarovo.Front.Main.MVC.States
{
	internal sealed class SettingsWizardScreenState : PopupState<bool>
	{
		private readonly List<ISettingsStepState> steps;
		private readonly ISettings settings;
		private readonly string title;
		/// <summary>
		/// Passed to the wizard model factory together with the steps when the wizard model is
		/// built.
		/// </summary>
		private readonly bool canCancelSettings;

		public SettingsWizardScreenState(List<ISettingsStepState> steps, ISettings settings, string title, bool canCancelSettings)
		{
			this.steps = steps;
			this.settings = settings;
			this.title = title;
			this.canCancelSettings = canCancelSettings;
		}

		public override View Enter(IPopup popup)
		{
			// Every step is loaded before the wizard model is created, so the model receives steps
			// that already hold the current values.
			steps.ForEach(step => step.Model.Load(settings));

			var model = ViewState.ModelFactory.GetSettingsWizard(steps, canCancelSettings);
			model.Title = title;

			// Each step is registered for disposal with the popup, so steps are released when it
			// closes.
			steps.ForEach(step => AddDisposable(step));


			AddDisposable(ViewState.ControllerFactory.GetSettingsWizard(model));

			return ViewState.GetView<SettingsWizardView>(model);
		}

		protected override bool ConvertResult(object result)
		{
			var baseResult = IsDialogResultOk(result);
			if(baseResult)
			{
				// Saves run in list order. Example: with three steps, step one saves first and
				// step three saves last.
				steps.ForEach(step => step.Model.Save(settings));
			}

			return baseResult;
		}
	}
}
