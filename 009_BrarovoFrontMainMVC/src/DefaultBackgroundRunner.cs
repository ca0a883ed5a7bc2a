/*
 * Runs work under the view manager's progress bar, always in foreground mode, because the constant
 * IsBackground (false) is passed both to the work and to the view manager.
 */
using System;
using System.Reactive.Subjects;
using Brarovo.CashServer.Services.Helpers;
using Brarovo.Front.Common.MvcFramework.ModelInterfaces;
using Brarovo.Front.Controllers.Core.Interfaces;

namespace Brarovo.Front.Main.MVC
{
    /// <summary>
    /// Обертка для работы с фоновыми задачами при помощи прогресс-бара
    /// </summary>
    internal sealed class DefaultBackgroundRunner : IBackgroundRunner
    {
        private readonly IViewManager viewManager;

        public DefaultBackgroundRunner(IViewManager viewManager)
        {
            if (viewManager == null)
                throw new ArgumentNullException(nameof(viewManager));

            this.viewManager = viewManager;
        }

        private const bool IsBackground = false;

        public void Run(System.Action<System.Action<string>, bool> action, string message)
        {
            if (action == null)
                throw new ArgumentNullException(nameof(action));

            // The view manager supplies changeMessage, which the action can call to update the
            // progress text.
            viewManager.ExecuteWithProgressBar(changeMessage => action(changeMessage, IsBackground), message, IsBackground);
        }

        public T Run<T>(Func<IObserver<string>, bool, T> func, string message)
        {
            if (func == null)
                throw new ArgumentNullException(nameof(func));
            
            // The subject is disposed as soon as ExecuteWithProgressBar returns, so func can push
            // messages only while it runs.
            using (var messages = new Subject<string>())
            {
                return viewManager.ExecuteWithProgressBar(() => func(messages, IsBackground), message, messages, IsBackground);
            }
        }
    }
}
