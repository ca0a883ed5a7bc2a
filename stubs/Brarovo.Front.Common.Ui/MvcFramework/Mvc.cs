// Stand-in for the product's MVC framework pieces the screens build on: input streams, external UI operations, the view factory contract,
// the dependency-property model base and the popup event arguments (Brarovo.Front.Common.Ui.MvcFramework and neighbours).
using System;
using System.Linq.Expressions;
using System.Reactive.Disposables;
using System.Windows;
using System.Windows.Input;
using Brarovo.Front.Controllers.Interfaces;

namespace Brarovo.Front.Common.Ui.MvcFramework
{
    public interface IInputObserver
    {
    }

    /// <summary>The input stream of one screen visit; disposed with the visit.</summary>
    public sealed class InputEvents : IInputObservable, IInputObserver, IDisposable
    {
        public static InputEvents Empty { get; } = new InputEvents();

        public bool IsDisposed { get; private set; }

        public void Dispose() => IsDisposed = true;
    }

    /// <summary>Lets a screen hold back operations started from outside the UI while a popup is open.</summary>
    public class ExternalUiOperationsController : IDisposable
    {
        private int suspendCount;

        public bool IsSuspended => suspendCount > 0;

        public IDisposable SuspendExternalUiOperation()
        {
            suspendCount++;
            return Disposable.Create(() => suspendCount--);
        }

        public virtual void Dispose()
        {
        }
    }

    public interface IViewFactory
    {
        TView GetView<TView>(object dataContext) where TView : View, new();

        void ResetCache();
    }

    public sealed class PopupChangedEventArgs : EventArgs
    {
        public PopupChangedEventArgs(IViewState state, View view)
        {
            State = state;
            View = view;
        }

        public IViewState State { get; }

        public View View { get; }
    }

    /// <summary>A dependency object that owns disposables and registers its read-only properties by expression.</summary>
    public abstract class DisposableModelBase<T> : DependencyObject, IDisposable where T : DisposableModelBase<T>
    {
        private readonly CompositeDisposable disposables = new CompositeDisposable();

        protected static DependencyPropertyKey RegisterReadOnly<TProperty>(Expression<Func<T, TProperty>> property, TProperty defaultValue = default)
            => Brarovo.Front.Common.MvcFramework.DependencyPropertyHelper<T>.RegisterReadOnly(property, defaultValue);

        protected TDisposable AddDisposable<TDisposable>(TDisposable disposable) where TDisposable : IDisposable
        {
            disposables.Add(disposable);
            return disposable;
        }

        public virtual void Dispose() => disposables.Dispose();
    }
}

namespace Brarovo.Front.Common.MvcFramework
{
    public static class DependencyPropertyHelper<TOwner>
    {
        public static DependencyPropertyKey RegisterReadOnly<TProperty>(Expression<Func<TOwner, TProperty>> property, TProperty defaultValue)
        {
            var name = ((MemberExpression)property.Body).Member.Name;
            return DependencyProperty.RegisterReadOnly(name, typeof(TProperty), typeof(TOwner), new PropertyMetadata(defaultValue));
        }
    }
}

namespace Brarovo.Front.Common.Ui.MvcFramework.Attributes
{
    /// <summary>Marks a state member whose view is not created by the view factory.</summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property)]
    public sealed class NoViewAttribute : Attribute
    {
    }
}

namespace Brarovo.Front.Controllers.Interfaces
{
    public interface IInputObservable
    {
    }

    public interface IKeyboardController : IDisposable
    {
        void HandleKeyPress(KeyEventArgs e);
    }
}

namespace Brarovo.Front.Controllers.Core.Interfaces
{
    public interface IPopup
    {
        void Close(object result);
    }
}
