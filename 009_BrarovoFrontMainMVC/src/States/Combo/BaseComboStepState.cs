/*
 * Gives combo dialog steps a lazily created StackDisposable: AddDisposable registers an object and
 * returns it, so it can be created and registered in one expression, and Dispose releases
 * everything registered.
 */
using System;
using Brarovo.Framework.Common;

namespace Brarovo.Front.Main.MVC.States.Combo {
	/// <summary>
	/// Базовый шаг, обрабатывающий диалоги внутри диалогов комбодиалога
	/// </summary>
	internal abstract class BaseComboStepState : IDisposable {
		private StackDisposable disposables;

		/// <summary>
		/// The stack is created on the first registration, so a step that registers nothing never
		/// allocates one.
		/// </summary>
		protected T AddDisposable<T>(T disposable) where T : IDisposable {
			if (disposables == null)
				disposables = new StackDisposable();

			disposables.Push(disposable);

			return disposable;
		}

		public virtual void Dispose() {
			if (disposables != null) {
				disposables.Dispose();
				// Nulling the stack makes a repeated Dispose a no-op; a later AddDisposable would
				// start a new stack.
				disposables = null;
			}
		}
	}
}
