/*
 * Starts the WPF front-end process: it reads command-line flags, lets only the first instance
 * continue, builds a generic host with WPF, UI and optional API services, runs it until the last
 * window closes, and then records a correct shutdown. The host is built inside a deferred
 * trace-logging block, and its service provider is published through
 * RuntimeProxyContainer.Services, which every later static method here reads. Telemetry starts in
 * the background once the cash server reports Started, either right away or from a handler that
 * runs once. That start waits up to 30 seconds for remote telemetry settings and closes telemetry
 * if the service, the settings or the activation is missing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reactive;
using System.Threading.Tasks;
using System.Windows;
using log4net;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Brarovo.CashServer.Configs;
using Brarovo.CashServer.Extensions;
using Brarovo.CashServer.Helpers;
using Brarovo.CashServer.Services;
using Brarovo.CashServer.Services.Config;
using Brarovo.CashServer.Services.Core;
using Brarovo.CashServer.Services.Licensing;
using Brarovo.CashServer.Services.Telemetry;
using Brarovo.Common.Ui.Helpers;
using Brarovo.Data;
using Brarovo.Framework.Common;
using Brarovo.Framework.Common.DependencyInjection;
using Brarovo.Framework.Common.Log;
using Brarovo.Front.Api.Host.Core;
using Brarovo.Front.Common;
using Brarovo.Front.Common.Core;
using Brarovo.Front.Common.Ui;
using Brarovo.Front.Controllers;
using Brarovo.Front.Main.MVC;
using Brarovo.Front.Model;
using Brarovo.Front.Views;
using Brarovo.Telemetry;
using Brarovo.Telemetry.Configuration;
using Dapplo.Microsoft.Extensions.Hosting.Wpf;
using CashServer = Brarovo.CashServer;
using System.Reflection;
using Brarovo.CashServer.Cheques;
using Brarovo.CashServer.SqlServerCompact;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Common.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Input.Processors.DeviceIntegration;

namespace Brarovo.Front.Main
{
    public class Program
    {
        #region Constants

        /// <summary>
        /// WaitForTelemetryConfigAsync uses these two values, so it checks the config about 30
        /// times (30 s / 1000 ms) before giving up.
        /// </summary>
        private const int TelemetryConfigTimeoutSeconds = 30;
        private const int TelemetryConfigPollingIntervalMs = 1000;

        #endregion

        [STAThread]
        public static void Main()
        {
            var args = Environment.GetCommandLineArgs().Skip(1).ToArray();

            // The reset flag also implies waiting for the previous instance, and it is the only
            // flag that sets EntitiesStorageDeletingRequested.
            var waitPreviousInstanceShutdown = args.Contains("-ResetTerminalSynchronization");
            if (waitPreviousInstanceShutdown || args.Contains("-WaitPreviousInstanceShutdown"))
            {
                // Uses the same instance name as the IsFirstInstance check below, and runs before
                // that check.
                SingleInstance.Wait("braratroFrontInstance"); 
            }

            bool hideWindowOnStart = args.Contains("-HideWindowOnStart");
            bool useUiAutomationPeer = args.Contains("-UiAutomationPeer");
            AppStartupOptions startupOptions = new AppStartupOptions
            {
                EntitiesStorageDeletingRequested = waitPreviousInstanceShutdown,
                HideWindowOnStart = hideWindowOnStart,
            };
            // A second instance ends with exit code 0 before any host or logging is built.
            if (!SingleInstance.IsFirstInstance("braratroFrontInstance"))
            {
                Environment.Exit(0);
                return;
            }

            // host is assigned only inside the first delegate, so host.Run below requires
            // WithDeferredOutputToLog to have run that delegate before it returns.
            IHost host = null;
            var logWrapper = new LogWrapper(typeof(App));
            Log.RedirectingTraceListner.WithDeferredOutputToLog(() =>
            {
                HomePathHelper.InitOverridedHomePath(true);
                var config = StartupUtils.PreloadConfig(logWrapper);
                // If the preloaded config is null, both experimental APIs stay disabled.
                var enableInternalApi = config?.EnableExperimentalInternalApi ?? false;
                var enableExternalApi = config?.EnableExperimentalExternalApi ?? false;
                var hostBuilder = Microsoft.Extensions.Hosting.Host.CreateDefaultBuilder();
                // ConfigureHost receives only the internal-API flag; the external flag matters
                // only for the block below.
                ConfigureHost(hostBuilder, startupOptions, enableInternalApi, useUiAutomationPeer);
                
                // API services are added if either flag is set, but only the internal flag adds an
                // endpoint; the external flag just writes a trace message.
                if (enableInternalApi || enableExternalApi)
                {
                    if (config?.EnableExperimentalInternalApi ?? false)
                    {
                        Trace.TraceInformation("Starting with experimental internal API.");
                        hostBuilder.InitInternalEndpoint();
                    }
                    if (config?.EnableExperimentalExternalApi ?? false)
                    {
                        Trace.TraceInformation("Starting with experimental external API.");
                    }
                    hostBuilder.ConfigureApiServices();
                }
                host = hostBuilder.Build();
                // This must be set before the cash-server lookup and the state subscription,
                // because the telemetry methods resolve services only through this static
                // provider.
                RuntimeProxyContainer.Services = host.Services;
                LogFactory.Instance.ConfigureFromConfig(CashServer.Util.FrontConfigFilePaths.Log, HomePathHelper.LogsPath);
                BrarovoTelemetry.BeforeInit(Assembly.GetExecutingAssembly().GetName().Name);
                var cashServer = RuntimeProxyContainer.Services.GetService<CashServer::Services.Core.ICashServer>();
                // If no cash server is registered, telemetry is neither initialized nor closed
                // after BeforeInit.
                if (cashServer is not null)
                {
                    if (cashServer.ServerState == ServerState.Started)
                    {
                        // Server already started, init telemetry now (fire-and-forget)
                        _ = Task.Run(InitTelemetryAsync);
                    }
                    else
                    {
                        // The handler unsubscribes itself on the first Started state, so telemetry
                        // is initialized at most once this way.
                        cashServer.OnServerStateChanged += OnCashServerStateChanged;
                    }
                }

                var log = LogFactory.Instance.GetLogger(typeof(Program));
                var commandLineArgs = Environment.GetCommandLineArgs();
                log.InfoFormat("Application started with command line: {0}", string.Join(" ", commandLineArgs));
            }, () => logWrapper.Log);
            // The AppContext switch is set before host.Run starts the WPF application and creates
            // its controls.
            DisableCollectionChangesFix();

            host.Run();
            // Reached only after host.Run returns normally, which happens when the WPF lifetime
            // ends as the last window closes.
            CashServerInfoHelper.SetLastShutdownIsCorrect();
        }

        internal static void ConfigureHost(IHostBuilder host, AppStartupOptions startupOptions, bool enableExperimentalInternalApi, bool useUiAutomationPeer)
        {
            host
                .ConfigureBrarovoHost(enableExperimentalInternalApi, startupOptions)
                .ConfigureServices(services =>
                {
                    services.AddSingleton<SplashScreenService>();

                    services.AddSingleton<IMainThreadDispatcher, UiDispatcher>();
                    services.RegisterMainUi(useUiAutomationPeer);

                    services.AddSingleton<IViewManager>(_ => new ViewManager());
                    // Both forwarding registrations resolve IViewManager, so all three interfaces
                    // share one ViewManager instance.
                    services.AddSingleton<IViewManagerBase>(provider => (IViewManagerBase)provider.GetService(typeof(IViewManager)));
                    services.AddSingleton<IViewManagerForApi>(provider => provider.GetService<IViewManager>());
                })
                .ConfigureWpf(wpfBuilder =>
                {
                    wpfBuilder.UseApplication<App>();
                    wpfBuilder.UseWindow<MainWindow>();
                })
                .UseWpfLifetime(ShutdownMode.OnLastWindowClose);
        }

        private static void DisableCollectionChangesFix()
        {
            // Setting the switch to true opts out of the VirtualizingStackPanel collection-change
            // fix.
            AppContext.SetSwitch("Switch.System.Windows.Controls.VirtualizingStackPanel.OptOutOfCollectionChangeFix", true);
        }

        /// <summary>
        /// Other states are ignored. On Started the handler removes itself before starting
        /// telemetry, so a later return to Started does not start it again. Task.Run returns
        /// control to whoever raised the event at once.
        /// </summary>
        private static void OnCashServerStateChanged(string description, ServerState state, int timeout)
        {
            if (state != ServerState.Started)
            {
                return;
            }

            var cashServer = RuntimeProxyContainer.Services.GetService<ICashServer>();
            if (cashServer is not null)
            {
                cashServer.OnServerStateChanged -= OnCashServerStateChanged;
            }

            _ = Task.Run(InitTelemetryAsync);
        }

        /// <summary>
        /// Every path that does not reach Init calls BrarovoTelemetry.Close: a missing telemetry
        /// service, a config wait that times out, or inactive telemetry.
        /// </summary>
        private static async Task InitTelemetryAsync()
        {
            var log = LogFactory.Instance.GetLogger(typeof(Program));

            var telemetryService = RuntimeProxyContainer.Services.GetService<ITelemetryService>();
            if (telemetryService is null)
            {
                BrarovoTelemetry.Close();
                return;
            }

            if (!await WaitForTelemetryConfigAsync())
            {
                log.WarnFormat($"Telemetry config was not loaded within {TelemetryConfigTimeoutSeconds} seconds, telemetry will not be initialized");
                // The state is logged even after a timeout, so the log shows why telemetry stayed
                // off.
                telemetryService.LogTelemetryState();
                BrarovoTelemetry.Close();
                return;
            }

            telemetryService.LogTelemetryState();
            if (!telemetryService.IsTelemetryActive)
            {
                BrarovoTelemetry.Close();
                return;
            }

            var config = telemetryService.BuildTelemetryConfig();
            var assemblyName = Assembly.GetExecutingAssembly().GetName();
            var terminalConfig = RuntimeProxyContainer.Services.GetService<IConfigService>()?.CashServerConfig;
            string dbSize;
            try
            {
                // This gives text such as "1048576 bytes". Any failure, such as a missing file,
                // leaves an empty string instead of stopping telemetry.
                dbSize = $"{new FileInfo(HomePathHelper.EntitiesDbPath).Length} bytes";
            }
            catch
            {
                dbSize = string.Empty;
            }

            // Missing CRM or terminal identifiers are sent as empty strings rather than being left
            // out of the attributes.
            BrarovoTelemetry.Init(new TelemetryConfig
            {
                ServiceName = assemblyName.Name,
                ServiceVersion = assemblyName.Version.ToString(),
                CollectorEndpoint = config.CollectorEndpoint,
                AuthToken = config.AuthToken,
                EventFlushTimeInterval = terminalConfig?.MetricsSendingInterval,
                AdditionalAttributes = new Dictionary<string, object>
                {
                    {"crmid", (RuntimeProxyContainer.Services.GetService<ILicensingService>().GetCrmOrganizationId())?.ToString() ?? string.Empty},
                    {"terminalId", terminalConfig?.TerminalId.ToString() ?? string.Empty},
                }
            });

            // The startup metric is recorded only after Init, and Flush sends it right away
            // instead of waiting for the flush interval.
            BrarovoMetrics.RecordWithTag("ApplicationInitialized", "DbSize", dbSize);
            BrarovoMetrics.Flush();
        }

        /// <summary>
        /// Returns true as soon as both nullable settings have values. It returns false at once if
        /// there is no config service, or after the deadline passes. The deadline is measured in
        /// UTC, so local clock changes do not affect it.
        /// </summary>
        private static async Task<bool> WaitForTelemetryConfigAsync()
        {
            var rmsConfigService = RuntimeProxyContainer.Services.GetService<IRmsConfigService>();
            if (rmsConfigService is null)
            {
                return false;
            }

            var deadline = DateTime.UtcNow.AddSeconds(TelemetryConfigTimeoutSeconds);
            while (DateTime.UtcNow < deadline)
            {
                if (rmsConfigService.TelemetryEnabled.HasValue &&
                    rmsConfigService.TelemetryCollectorEndpoint.HasValue)
                {
                    return true;
                }

                // ConfigureAwait(false) lets the loop resume on any thread-pool thread, since
                // nothing here needs the UI thread.
                await Task.Delay(TelemetryConfigPollingIntervalMs).ConfigureAwait(false);
            }

            return false;
        }

    }
}
