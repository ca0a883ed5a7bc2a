/*
 * Popup for editing the time limit of a time-paid order item. The model and controller are created
 * in Enter. The result ignores the dialog value and is read from the model: whether it was
 * confirmed, and the length if it was.
 */
using System;
using Brarovo.Common.Ui.Mvvm;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;
using Brarovo.Framework.Common;

namespace Brarovo.Front.Main.MVC.States
{
	internal sealed class TimePayServiceTimeLimitEditState : PopupState<Pair<bool, TimeSpan?>>
	{
		private readonly IOrderItemTimePayServiceModel timePayService;
		/// <summary>
		/// Assigned in Enter. ConvertResult dereferences it, so Enter must have run first.
		/// </summary>
		private ITimePayServiceTimeLimitEditModel model;

		public TimePayServiceTimeLimitEditState(IOrderItemTimePayServiceModel timePayService)
		{
			if(timePayService == null)
			{
				throw new ArgumentNullException(nameof(timePayService));
			}

			this.timePayService = timePayService;
		}

		public override View Enter(IPopup popup)
		{
			model = AddDisposable(ViewState.ModelFactory.GetTimePayServiceTimeLimitEdit(timePayService));

			AddDisposable(ViewState.ControllerFactory.GetTimePayServiceTimeLimitEdit(model, popup));

			return ViewState.GetView<TimePayServiceTimeLimitEditView>(model);
		}

		protected override Pair<bool, TimeSpan?> ConvertResult(object result)
		{
			// Example: a confirmed edit with length 02:00 gives (true, 02:00), and an unconfirmed
			// one gives (false, null) whatever the length.
			return !model.Ok ? new Pair<bool, TimeSpan?>(false, null) : new Pair<bool, TimeSpan?>(true, model.Length);
		}
	}
}
