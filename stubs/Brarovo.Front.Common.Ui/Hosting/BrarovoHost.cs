// Stand-in for the product's front-end host set-up (cash-server host, the plugin API host): the cash-server
// services are the plain stand-ins of ServiceFactory, the config answers the start-up options, and once the application has
// started the stand-in cash server starts.
using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using Brarovo.CashServer.Services;
using Brarovo.CashServer.Services.Core;
using Brarovo.CashServer.Services.Data;
using Brarovo.CashServer.Services.Licensing;
using Brarovo.Framework.Common;
using Brarovo.Front.Common.Ui.MvcFramework;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;

namespace Brarovo.Front.Common.Ui
{
    public sealed class AppStartupOptions
    {
        public bool EntitiesStorageDeletingRequested { get; set; }

        public bool HideWindowOnStart { get; set; }
    }

    public static class BrarovoHostBuilderExtensions
    {
        public static IHostBuilder ConfigureBrarovoHost(this IHostBuilder hostBuilder, bool enableExperimentalInternalApi, AppStartupOptions startupOptions)
        {
            return hostBuilder.ConfigureServices((context, services) =>
            {
                var serviceFactory = ServiceFactory.Instance;
                PlainImplementation.SetValue(serviceFactory.Config, nameof(IConfigService.HideWindowOnStart), startupOptions.HideWindowOnStart);
                services.AddSingleton(startupOptions);
                services.AddSingleton(serviceFactory);
                services.AddSingleton(serviceFactory.CashServer);
                services.AddSingleton(serviceFactory.Config);
                services.AddSingleton(serviceFactory.CashRegister);
                services.AddSingleton(serviceFactory.LocalDevices);
                services.AddSingleton(serviceFactory.License);
                services.AddSingleton(serviceFactory.Documents);
                services.AddSingleton(serviceFactory.Orders);
                services.AddHostedService<CashServerStartup>();
            });
        }
    }

    /// <summary>Starts the stand-in cash server once the host (and with it the application) has started; its Started
    /// state raises the front's cash server start on the UI thread.</summary>
    internal sealed class CashServerStartup : IHostedService
    {
        private readonly ICashServer cashServer;
        private readonly IHostApplicationLifetime lifetime;

        public CashServerStartup(ICashServer cashServer, IHostApplicationLifetime lifetime)
        {
            this.cashServer = cashServer;
            this.lifetime = lifetime;
        }

        public Task StartAsync(CancellationToken cancellationToken)
        {
            cashServer.OnServerStateChanged += (description, state, timeout) =>
            {
                if (state == ServerState.Started)
                    UiDispatcher.ExecuteAsync(() => Events.OnCashServerStarted(cashServer));
            };
            lifetime.ApplicationStarted.Register(() => (cashServer as LocalCashServer)?.Start());
            return Task.CompletedTask;
        }

        public Task StopAsync(CancellationToken cancellationToken) => Task.CompletedTask;
    }
}

namespace Brarovo.Front.Api.Host.Core
{
    /// <summary>The plugin API host is not part of these stand-ins: the front starts without its endpoints.</summary>
    public static class ApiHostBuilderExtensions
    {
        public static IHostBuilder InitInternalEndpoint(this IHostBuilder hostBuilder)
        {
            Trace.TraceWarning("The internal API endpoint is not available in this build.");
            return hostBuilder;
        }

        public static IHostBuilder ConfigureApiServices(this IHostBuilder hostBuilder)
        {
            Trace.TraceWarning("The API services are not available in this build.");
            return hostBuilder;
        }
    }
}
