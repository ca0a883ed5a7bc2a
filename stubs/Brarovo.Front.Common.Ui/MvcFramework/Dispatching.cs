// Stand-in for the product's UI-thread dispatcher helper (Brarovo.Framework.Common.UiDispatcher).
using System;
using System.Reactive.Concurrency;
using System.Windows.Threading;
using Brarovo.Front.Common.Ui.MvcFramework;

namespace Brarovo.Front.Common.Ui.MvcFramework
{
    public interface IMainThreadDispatcher
    {
    }
}

namespace Brarovo.Framework.Common
{
    /// <summary>
    /// Runs work on the UI dispatcher: the one set by <see cref="Initialize"/> (the application's), else the dispatcher of
    /// the first thread that uses it. Synchronous calls made on the UI thread run inline. Only the dispatcher overloads taking the
    /// priority first are used (the ones Mono's WindowsBase implements too).
    /// </summary>
    public sealed class UiDispatcher : IMainThreadDispatcher
    {
        private static Dispatcher dispatcher;
        private static IScheduler scheduler;

        public static Dispatcher Dispatcher => dispatcher ?? Initialize(Dispatcher.CurrentDispatcher);

        public static IScheduler DispatcherScheduler => scheduler ?? (scheduler = new SynchronizationContextScheduler(new DispatcherSynchronizationContext(Dispatcher)));

        public static Dispatcher Initialize(Dispatcher uiDispatcher)
        {
            scheduler = null;
            return dispatcher = uiDispatcher;
        }

        public static void VerifyAccess() => Dispatcher.VerifyAccess();

        public static void Execute(Action action)
        {
            if (Dispatcher.CheckAccess())
                action();
            else
                Dispatcher.Invoke(DispatcherPriority.Send, action);
        }

        public static T Execute<T>(Func<T> func) => Dispatcher.CheckAccess() ? func() : (T)Dispatcher.Invoke(DispatcherPriority.Send, func);

        public static TResult Execute<T1, T2, T3, T4, TResult>(Func<T1, T2, T3, T4, TResult> func, T1 arg1, T2 arg2, T3 arg3, T4 arg4)
            => Execute(() => func(arg1, arg2, arg3, arg4));

        public static void ExecuteAsync(Action action) => ExecuteAsync(action, DispatcherPriority.Normal);

        public static void ExecuteAsync(Action action, DispatcherPriority priority) => Dispatcher.BeginInvoke(priority, action);

        public static void ExecuteAsync<T1, T2>(Action<T1, T2> action, T1 arg1, T2 arg2) => ExecuteAsync(() => action(arg1, arg2));

        /// <summary>Runs the action on the UI thread and keeps pumping messages while it runs.</summary>
        public static void ExecuteWithMessagePumping(Action action)
        {
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.Invoke(DispatcherPriority.Send, action);
                return;
            }
            var frame = new DispatcherFrame();
            Exception error = null;
            Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    error = e;
                }
                finally
                {
                    frame.Continue = false;
                }
            }));
            Dispatcher.PushFrame(frame);
            if (error != null)
                throw error;
        }
    }
}

namespace Brarovo.Framework.Common
{
    public static class TaskExtensions
    {
        /// <summary>A fault of the background task is thrown again on the UI thread, where the application reports unhandled errors.</summary>
        public static void RethrowExceptionToUiThread(this System.Threading.Tasks.Task task)
        {
            task.ContinueWith(
                t =>
                {
                    var error = t.Exception.GetBaseException();
                    UiDispatcher.ExecuteAsync(() => System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw());
                },
                System.Threading.Tasks.TaskContinuationOptions.OnlyOnFaulted);
        }
    }
}
