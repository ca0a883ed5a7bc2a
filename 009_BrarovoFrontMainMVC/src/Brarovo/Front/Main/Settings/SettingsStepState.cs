/*
 * Holds one settings step as a fixed pair of view and model, published as read-only WPF dependency
 * properties, and passes step entry and exit on to the step's controller. Bindings can read View
 * and Model, but only the private setters, which hold the property keys, can write them. The
 * controller goes through AddDisposable from the base class, and the reference it returns is the
 * one the step methods call.
 */
using System.Linq.Expressions;
using System.Windows;
using Brarovo.Front.Common.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Settings;
using Brarovo.Front.Controllers.Interfaces.Settings;
using Brarovo.Front.Common.Ui.MvcFramework;

namespace Brarovo.Front.Main.Settings
{
    public sealed class SettingsStepState : DisposableModelBase<SettingsStepState>, ISettingsStepState
    {
        private readonly IStepController controller;

        /// <summary>
        /// The key stays private and only its DependencyProperty is public, so bindings can read
        /// the value while only this class can set it.
        /// </summary>
        private static readonly DependencyPropertyKey ViewPropertyKey
            = RegisterReadOnly<View>(m => m.View);

        public static readonly DependencyProperty ViewProperty = ViewPropertyKey.DependencyProperty;

        public View View
        {
            get => (View)GetValue(ViewProperty);
            private set => SetValue(ViewPropertyKey, value);
        }

        private static readonly DependencyPropertyKey ModelPropertyKey
            = RegisterReadOnly<ISettingsStepModelBase>(m => m.Model);

        public static readonly DependencyProperty ModelProperty = ModelPropertyKey.DependencyProperty;

        public ISettingsStepModelBase Model
        {
            get => (ISettingsStepModelBase)GetValue(ModelProperty);
            private set => SetValue(ModelPropertyKey, value);
        }

        /// <summary>
        /// View and model are stored before the controller, with no null checks, so null arguments
        /// are kept as they are.
        /// </summary>
        public SettingsStepState(IStepController controller, ISettingsStepModelBase model, View view)
        {
            View = view;
            Model = model;
            this.controller = AddDisposable(controller);
        }

        public void OnEnterStep()
        {
            controller.OnEnterStep();
        }

        public void OnLeaveStep()
        {
            controller.OnLeaveStep();
        }
    }
}
