// Stand-in for the Front's notification service: raises BeforeDoCheque to the observers plugins subscribed, and waits for them.
using System;
using System.Collections.Generic;
using Brarovo.Front.Api;
using Brarovo.Front.Api.Data.Orders;
using Brarovo.Front.Api.Data.Payments;
using Brarovo.Front.Api.UI;

namespace Brarovo.Front.StandIn
{
    internal sealed class NotificationService : MarshalByRefObject, INotificationService, IBeforeDoChequeSource
    {
        private readonly List<IBeforeDoChequeObserver> observers = new List<IBeforeDoChequeObserver>();

        public INotification<(IOrder order, IReadOnlyCollection<IPaymentItem> payments, IOperationService operationService, IViewManager viewManager)> BeforeDoCheque
            => new BeforeDoChequeNotification(this);

        public override object InitializeLifetimeService() => null;

        public IDisposable Subscribe(IBeforeDoChequeObserver observer)
        {
            lock (observers)
                observers.Add(observer);
            return new Subscription(() => Remove(observer));
        }

        /// <summary>Calls each observer in turn; an observer whose process is gone (or that fails) is dropped.</summary>
        public void RaiseBeforeDoCheque(IOrder order, IReadOnlyCollection<IPaymentItem> payments)
        {
            IBeforeDoChequeObserver[] current;
            lock (observers)
                current = observers.ToArray();
            foreach (var observer in current)
            {
                try
                {
                    observer.OnBeforeDoCheque(order, payments);
                }
                catch (Exception e)
                {
                    Console.WriteLine($"BeforeDoCheque observer dropped: {e.Message}");
                    Remove(observer);
                }
            }
        }

        /// <summary>By reference: Equals on the proxy of a gone observer would call its process.</summary>
        private void Remove(IBeforeDoChequeObserver observer)
        {
            lock (observers)
                observers.RemoveAll(o => ReferenceEquals(o, observer));
        }

        private sealed class Subscription : MarshalByRefObject, IDisposable
        {
            private readonly Action unsubscribe;

            public Subscription(Action unsubscribe)
            {
                this.unsubscribe = unsubscribe;
            }

            public void Dispose() => unsubscribe();
        }
    }
}
