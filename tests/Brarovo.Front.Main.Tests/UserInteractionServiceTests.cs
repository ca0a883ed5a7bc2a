using System;
using System.Windows.Threading;
using Brarovo.Framework.Common;
using Brarovo.Framework.Common.DependencyInjection;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Main.MVC;
using Microsoft.Extensions.DependencyInjection;
using NUnit.Framework;

namespace Brarovo.Front.Main.Tests
{
    /// <summary>The service-facing interaction reaches the user through the message box of the program's view manager.</summary>
    [TestFixture]
    public class UserInteractionServiceTests
    {
        private Fake<IMessageBox> messageBox;
        private UserInteractionService service;

        [SetUp]
        public void SetUp()
        {
            messageBox = Fake<IMessageBox>.Create();
            var viewManager = Fake<IViewManager>.Create().Answer("MessageBox", _ => messageBox.Object);
            // The program hands the host's services to the container the controllers resolve the view manager from.
            RuntimeProxyContainer.Services = new ServiceCollection().AddSingleton(viewManager.Object).BuildServiceProvider();
            // The application makes its thread the UI thread; here the test thread is.
            UiDispatcher.Initialize(Dispatcher.CurrentDispatcher);
            service = new UserInteractionService();
        }

        [Test]
        public void ErrorMessages_ReachTheErrorBox_TheAsyncOneOnceTheUiThreadRuns()
        {
            service.SendErrorMessage("sync");
            service.SendErrorMessageAsync("async");
            Assert.That(messageBox.Calls.FindAll(c => c.Name == "ShowError"), Has.Count.EqualTo(1), "the async error waits for the UI thread");

            PumpUiThread();

            var errors = messageBox.Calls.FindAll(c => c.Name == "ShowError");
            Assert.That(errors.ConvertAll(c => c.Args[0]), Is.EqualTo(new[] { "sync", "async" }));
        }

        [Test]
        public void ConfirmationWithTimeOut_PassesEachValueToItsParameter()
        {
            messageBox.Answer("ShowVariant1Variant2AutoCloseWithReason", _ => false);

            var answer = service.SendConfirmationWithTimeOut("Order", "Keep the order?", "Keep", "Drop", "no answer", TimeSpan.FromSeconds(30), true);

            Assert.That(answer, Is.False);
            Assert.That(messageBox.Single("ShowVariant1Variant2AutoCloseWithReason"),
                Is.EqualTo(new object[] { "Keep the order?", "Order", "Keep", "Drop", "no answer", TimeSpan.FromSeconds(30), true }));
        }

        /// <summary>Runs what was queued for the UI thread (the test thread is that thread here).</summary>
        private static void PumpUiThread()
        {
            var frame = new DispatcherFrame();
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => frame.Continue = false));
            Dispatcher.PushFrame(frame);
        }
    }
}
