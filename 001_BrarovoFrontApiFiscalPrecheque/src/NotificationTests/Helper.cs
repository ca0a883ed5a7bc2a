/*
 * Subscribes to a notification, runs an action, and reports whether it fired or how many times.
 */
using System;

namespace Brarovo.Front.Api.FiscalPrecheque.NotificationTests
{
    public static class Helper
    {
        public static bool Act<T>(INotification<T> notification, Action action)
        {
            bool actual = false;
            notification.Subscribe(x => actual = true);
            action();
            return actual;
        }

        /// <summary>
        /// With the counter passed explicitly this overload is chosen; the closure increments the
        /// captured parameter, so two firings from 0 return 2.
        /// </summary>
        public static int Act<T>(INotification<T> notification, Action action, int counter = 0)
        {
            notification.Subscribe(x => counter++);
            action();
            return counter;
        }
    }
}
