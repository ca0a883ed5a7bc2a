/*
 * Keeps one model alive across re-creations: State is a WPF dependency property whose change
 * callback tears down the controllers of the old model, disposes that model, builds controllers
 * for the new one and raises PropertyChanged. Subclasses supply the model through
 * CreateInitialState and its controllers through CreateControllers. ResetToInitialState is the
 * usual way to swap in a fresh model. Dispose releases the current controllers and the current
 * model.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;

namespace Brarovo.Front.Main.MVC.ModelStateKeepers {
	/// <summary>
	/// Сохраняет состояние модели при повторном создании модели
	/// </summary>
	public abstract class ModelStateKeeperBase<TModel> : DependencyObject, IModelStateKeeper<TModel> where TModel : class, IDisposable {
		/// <summary>
		/// WPF invokes OnStateChanged only when the stored value actually changes, so assigning the
		/// same model again neither disposes it nor rebuilds its controllers.
		/// </summary>
		public static readonly DependencyProperty StateProperty = DependencyProperty.Register(
			"State", typeof(TModel), typeof(ModelStateKeeperBase<TModel>), new PropertyMetadata(null, OnStateChanged)
		);

		/// <summary>
		/// Starts empty so the first ClearControllers has nothing to dispose; it is set to null
		/// after clearing and refilled only when a non-null model arrives.
		/// </summary>
		private IDisposable[] controllers = { };

		public TModel State {
			get {
				return (TModel)GetValue(StateProperty);
			}
			protected set {
				SetValue(StateProperty, value);
			}
		}

		/// <summary>
		/// Создает начальное состояние батча
		/// </summary>
		protected abstract TModel CreateInitialState();

		protected abstract IEnumerable<IDisposable> CreateControllers(TModel model);

		/// <summary>
		/// Static callback required by PropertyMetadata; it routes the change to the instance that
		/// owns the property.
		/// </summary>
		private static void OnStateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			var batchModel = (ModelStateKeeperBase<TModel>)d;
			batchModel.OnStateChanged((TModel)e.OldValue, (TModel)e.NewValue);
		}

		private void OnStateChanged(TModel oldModel, TModel newModel) {
			// Controllers are released first, while the model they were built on is still
			// undisposed, and only then is the old model disposed.
			ClearControllers();

			if (oldModel != null)
				oldModel.Dispose();

			if (newModel != null) {
				// ToArray materialises the sequence once, so every controller is created here and
				// the same instances are later disposed.
				controllers = CreateControllers(newModel).ToArray();
			}

			OnPropertyChanged("State");
		}

		public void ResetToInitialState() {
			// Each call builds a new model; the property callback then disposes the previous model
			// together with its controllers.
			State = CreateInitialState();
		}

		/// <summary>
		/// The null check covers the state after a previous clear, for example a second Dispose or
		/// a switch to a null model.
		/// </summary>
		private void ClearControllers() {
			if (controllers == null)
				return;

			foreach (var controller in controllers) {
				controller.Dispose();
			}
			controllers = null;
		}

		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null) {
			var handler = PropertyChanged;
			if (handler != null)
				handler(this, new PropertyChangedEventArgs(propertyName));
		}

		/// <summary>
		/// Releases the controllers before the model, in the same order as a state change; State
		/// itself is left assigned.
		/// </summary>
		public virtual void Dispose() {
			ClearControllers();

			if (State != null)
				State.Dispose();
		}
	}
}
