/*
 * Checks that DefaultBackgroundRunner does not use a background thread. Both the action and
 * function overloads go through the view manager's ExecuteWithProgressBar, with isBackground
 * false, the given message shown first and progress messages forwarded. The fake view manager
 * records each call and plays the progress bar: it stores the first message, then either runs the
 * action with a message changer or subscribes to the function's message stream and runs the
 * function.
 */
using System;
using System.Collections.Generic;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Main.MVC;
using NUnit.Framework;

namespace Brarovo.Front.Main.Tests
{
    /// <summary>Background work runs in the foreground under the view manager's progress bar.</summary>
    [TestFixture]
    public class DefaultBackgroundRunnerTests
    {
        private Fake<IViewManager> viewManager;
        private List<string> shownMessages;

        [SetUp]
        public void SetUp()
        {
            shownMessages = new List<string>();
            // The progress bar shows the first message, then whatever the work reports, and runs the work.
            viewManager = Fake<IViewManager>.Create().Answer("ExecuteWithProgressBar", args =>
            {
                // args[1] is the initial message in both overloads.
                shownMessages.Add((string)args[1]);
                // The action overload passes the work as Action<Action<string>>; the function
                // overload passes a Func<int> plus an IObservable<string> at args[2].
                if (args[0] is Action<Action<string>> action)
                {
                    // The recording list itself serves as the message changer, so each change is
                    // appended in order.
                    action(shownMessages.Add);
                    return null;
                }
                ((IObservable<string>)args[2]).Subscribe(new Observer(shownMessages.Add));
                // Subscribing before the function runs ensures messages it sends through OnNext
                // are captured.
                return ((Func<int>)args[0])();
            });
        }

        [Test]
        public void Run_RunsTheActionInTheForegroundWithTheMessageChanger()
        {
            bool? background = null;

            new DefaultBackgroundRunner(viewManager.Object).Run((changeMessage, isBackground) =>
            {
                background = isBackground;
                changeMessage("half done");
            }, "Loading");

            // The runner always reports foreground work to the callback.
            Assert.That(background, Is.False);
            Assert.That(shownMessages, Is.EqualTo(new[] { "Loading", "half done" }));
            // For the action overload args[2] is a bool, the canShowAtShutdown flag, and it must
            // be false.
            Assert.That(viewManager.Single("ExecuteWithProgressBar")[2], Is.False, "canShowAtShutdown");
        }

        [Test]
        public void RunFunction_ReturnsItsResultAndShowsWhatItReports()
        {
            var result = new DefaultBackgroundRunner(viewManager.Object).Run((messages, isBackground) =>
            {
                messages.OnNext("step 1");
                return isBackground ? -1 : 42;
            }, "Counting");

            // The function sees isBackground false, so 42 is returned rather than -1.
            Assert.That(result, Is.EqualTo(42));
            Assert.That(shownMessages, Is.EqualTo(new[] { "Counting", "step 1" }));
        }

        [Test]
        public void MissingWork_IsRefusedBeforeAnyProgressBar()
        {
            var runner = new DefaultBackgroundRunner(viewManager.Object);
            Assert.Throws<ArgumentNullException>(() => runner.Run(null, "x"));
            Assert.Throws<ArgumentNullException>(() => runner.Run<int>(null, "x"));
            // Null work is rejected before the view manager is touched at all.
            Assert.That(viewManager.Calls, Is.Empty);
        }

        /// <summary>
        /// Minimal observer that forwards only OnNext; errors and completion are ignored.
        /// </summary>
        private sealed class Observer : IObserver<string>
        {
            private readonly Action<string> onNext;

            public Observer(Action<string> onNext) => this.onNext = onNext;

            public void OnNext(string value) => onNext(value);

            public void OnError(Exception error) { }

            public void OnCompleted() { }
        }
    }
}
