// Stand-in for the Front plugin API: the notifications a plugin subscribes to, relayed from the Front across processes.
using System;
using System.Collections.Generic;
using Brarovo.Front.Api.Data.Orders;
using Brarovo.Front.Api.Data.Payments;
using Brarovo.Front.Api.UI;

namespace Brarovo.Front.Api
{
    public interface INotification<out T> : IObservable<T>
    {
    }

    public interface INotificationService
    {
        /// <summary>Raised before the Front prints a fiscal cheque for an order, and waits for the observers.</summary>
        INotification<(IOrder order, IReadOnlyCollection<IPaymentItem> payments, IOperationService operationService, IViewManager viewManager)> BeforeDoCheque { get; }
    }

    /// <summary>The Front's side of BeforeDoCheque: the plugin process subscribes an observer it serves itself.</summary>
    public interface IBeforeDoChequeSource
    {
        IDisposable Subscribe(IBeforeDoChequeObserver observer);
    }

    public interface IBeforeDoChequeObserver
    {
        void OnBeforeDoCheque(IOrder order, IReadOnlyCollection<IPaymentItem> payments);
    }

    /// <summary>
    /// Handed by the Front to the plugin process by value. A plugin's observer is wrapped in a relay served by the plugin
    /// process, which gives it the plugin's own operation service (the Front shows no dialogs to plugins here).
    /// </summary>
    [Serializable]
    public sealed class BeforeDoChequeNotification
        : INotification<(IOrder order, IReadOnlyCollection<IPaymentItem> payments, IOperationService operationService, IViewManager viewManager)>
    {
        // Typed object on purpose: Mono crashes calling a remoting proxy deserialized into an interface-typed field.
        private readonly object source;

        public BeforeDoChequeNotification(IBeforeDoChequeSource source)
        {
            this.source = source;
        }

        public IDisposable Subscribe(IObserver<(IOrder order, IReadOnlyCollection<IPaymentItem> payments, IOperationService operationService, IViewManager viewManager)> observer)
            => ((IBeforeDoChequeSource)source).Subscribe(new Relay(observer));

        private sealed class Relay : MarshalByRefObject, IBeforeDoChequeObserver
        {
            private readonly IObserver<(IOrder, IReadOnlyCollection<IPaymentItem>, IOperationService, IViewManager)> observer;

            public Relay(IObserver<(IOrder, IReadOnlyCollection<IPaymentItem>, IOperationService, IViewManager)> observer)
            {
                this.observer = observer;
            }

            public void OnBeforeDoCheque(IOrder order, IReadOnlyCollection<IPaymentItem> payments)
                => observer.OnNext((order, payments, PluginContext.Operations, null));

            public override object InitializeLifetimeService() => null;
        }
    }

    public static partial class PluginContext
    {
        public static INotificationService Notifications =>
            (INotificationService)services?.GetService(typeof(INotificationService)) ?? throw new InvalidOperationException("PluginContext is not initialized.");
    }
}
