/*
 * Progress popup for a running task. Enter shows a message and blocks server stopping and logout
 * while the popup is open. It closes the popup once the task finishes, and the typed result is the
 * task's own result.
 */
using System;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Brarovo.Framework.Common;
using Brarovo.Front.Common.Ui;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
	internal sealed class ProgressBarState<T> : PopupState<T>
	{
		private readonly Task<T> task;
		private readonly string message;
		private readonly IObservable<string> messages;

		public ProgressBarState(Task<T> task, string message, IObservable<string> messages)
		{
			if (task == null)
			{
				throw new ArgumentNullException("task");
			}
			if (message == null)
			{
				throw new ArgumentNullException("message");
			}
			this.task = task;
			this.message = message;
			this.messages = messages;
		}

		public override View Enter(IPopup popup)
		{
			var model = AddDisposable(ModelFactory.GetProgressBar());
			model.Text = message;
			AddDisposable(MainControllerInstance.Instance.DisableServerStopping());
			AddDisposable(MainControllerInstance.Instance.DisableLogout());
			// The message stream is optional. Its updates are observed on the UI dispatcher
			// scheduler before they change model.Text.
			if (messages != null)
			{
				AddDisposable(messages
					.ObserveOn(UiDispatcher.DispatcherScheduler)
					.Subscribe(newText =>
					{
						model.Text = newText;
					}));
			}
			// The continuation runs whether the task succeeds, fails or is cancelled. It closes
			// with null because ConvertResult reads the task directly.
			task.ContinueWith(_ =>
			{
				popup.Close(null);
			});
			return GetView<ProgressBarView>(model);
		}

		internal override bool CanExit()
		{
			// Exit is refused while the task is still running.
			return task.IsCompleted;
		}

		protected override T ConvertResult(object result)
		{
			try
			{
				// For a faulted task, the inner exception is rethrown. A cancelled task also
				// throws from Result but is not faulted, so it falls through to default(T).
				return task.Result;
			}
			catch (AggregateException aggregateException)
			{
				// потому что expected exceptions будут обёрнуты в aggregate exception
				if (task.IsFaulted)
				{
					throw aggregateException.Flatten().InnerException.PrepareForRethrow();
				}
			}
			return default(T);
		}
	}
}
