/*
 * Popup for entering a time within the given bounds, with an optional reset button and a
 * caller-supplied validator. Enter builds the time-edit model from these values and attaches its
 * controller. ConvertResult turns the dialog result into a flag and time pair, or null.
 */
using System;
using Brarovo.Common.Ui.Mvvm;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.TimeManagement;
using Brarovo.Front.Common.MessageBox;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
	internal sealed class TimeState : PopupState<(bool IsResetButtonPressed, TimeSpan Time)?>
	{
		private readonly string title;
		private readonly TimeSpan time;
		private readonly TimeSpan timeMin;
		private readonly TimeSpan timeMax;
		private readonly bool resetOption;
		/// <summary>
		/// Given to the model factory, which uses it to validate the edited time.
		/// </summary>
		private readonly Func<ITimeSpanEditModel, ValidationResult> validator;
		private ITimeSpanEditModel model;

		public TimeState(string title, TimeSpan time, TimeSpan timeMin, TimeSpan timeMax, bool resetOption, Func<ITimeSpanEditModel, ValidationResult> validator)
		{
			this.title = title;
			this.time = time;
			this.timeMin = timeMin;
			this.timeMax = timeMax;
			this.resetOption = resetOption;
			this.validator = validator;
		}

		public override View Enter(IPopup popup)
		{
			model = AddDisposable(ViewState.ModelFactory.GetTimeEdit(time, timeMin, timeMax, resetOption, validator, title));

			AddDisposable(ViewState.ControllerFactory.GetTimeSpanEdit(model, popup));

			return ViewState.GetView<TimeView>(model);
		}

		/// <summary>
		/// The flag is true for Reset and false for OK. Example: Reset with 01:30 gives (true, 01:30).
		/// </summary>
		protected override (bool IsResetButtonPressed, TimeSpan Time)? ConvertResult(object result)
		{
			// A result that is not a DialogResult gives null. So does any DialogResult other than
			// OK or Reset, such as Cancel, so the caller can tell a dismissed dialog from a chosen
			// time.
			return !(result is DialogResult)
				? default((bool, TimeSpan)?)
				: ((DialogResult) result) == DialogResult.OK
					? (false, model.Time)
					: ((DialogResult) result) == DialogResult.Reset
						? (true, model.Time)
						: default((bool, TimeSpan)?);
		}
	}
}
