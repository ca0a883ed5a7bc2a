using System.Linq;
using Brarovo.CashServer.Services;
using Brarovo.Common.Ui.Helpers;
using Brarovo.Framework.Common;
using Brarovo.Front.Common.Ui;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Main.MVC;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using NUnit.Framework;

namespace Brarovo.Front.Main.Tests
{
    /// <summary>The UI registrations on top of the cash-server host, as the program builds its host (without the WPF part).</summary>
    [TestFixture]
    public class RegisterMainUiTests
    {
        [Test]
        public void Registrations_Resolve_AndEachAliasSharesItsInstance()
        {
            // The main controller (it holds the WPF main window) and the view and controller factories need WPF, so under Mono
            // only the main controller's registration is looked at.
            var registrations = new ServiceCollection().RegisterMainUi(false);
            var mainController = registrations.Single(d => d.ServiceType == typeof(IMainController));
            Assert.That(mainController.ImplementationType, Is.EqualTo(typeof(MainController)));
            Assert.That(mainController.Lifetime, Is.EqualTo(ServiceLifetime.Singleton));
            Assert.That(registrations.Single(d => d.ServiceType == typeof(IMainControllerBase)).ImplementationFactory, Is.Not.Null);

            using (var host = new HostBuilder()
                       .ConfigureBrarovoHost(false, new AppStartupOptions())
                       .ConfigureServices((context, services) => services.RegisterMainUi(true))
                       .Build())
            {
                var services = host.Services;

                var printManager = services.GetRequiredService<IPrintManager>();
                Assert.That(printManager, Is.InstanceOf<PrintManager>());
                Assert.That(services.GetRequiredService<IPrintManagerCore>(), Is.SameAs(printManager));

                Assert.That(services.GetRequiredService<IImageResizer>(), Is.SameAs(services.GetRequiredService<IImageHelper>()));
                Assert.That(services.GetRequiredService<IUserInteractionService>(), Is.InstanceOf<UserInteractionService>());
                Assert.That(services.GetRequiredService<IApplicationHelper>().UseUiAutomationPeer, Is.True);
            }
        }
    }
}
