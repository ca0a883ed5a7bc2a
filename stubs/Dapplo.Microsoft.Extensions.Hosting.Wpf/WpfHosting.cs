// Stand-in for the WPF hosting extensions of the generic host (Dapplo.Microsoft.Extensions.Hosting.Wpf): the host starts the
// Application on its own STA thread with the windows resolved from the container, and stops when the application exits.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;

namespace Dapplo.Microsoft.Extensions.Hosting.Wpf
{
    public interface IWpfBuilder
    {
        IWpfBuilder UseApplication<TApplication>() where TApplication : Application;

        IWpfBuilder UseWindow<TWindow>() where TWindow : Window;
    }

    internal sealed class WpfBuilder : IWpfBuilder
    {
        public Type ApplicationType { get; private set; } = typeof(Application);

        public List<Type> WindowTypes { get; } = new List<Type>();

        public IWpfBuilder UseApplication<TApplication>() where TApplication : Application
        {
            ApplicationType = typeof(TApplication);
            return this;
        }

        public IWpfBuilder UseWindow<TWindow>() where TWindow : Window
        {
            WindowTypes.Add(typeof(TWindow));
            return this;
        }
    }

    internal sealed class WpfLifetimeOptions
    {
        public ShutdownMode ShutdownMode { get; set; } = ShutdownMode.OnLastWindowClose;

        public bool StopHostOnExit { get; set; }
    }

    public static class HostBuilderWpfExtensions
    {
        /// <summary>Registers the application and window types; the host starts them on a WPF thread.</summary>
        public static IHostBuilder ConfigureWpf(this IHostBuilder hostBuilder, Action<IWpfBuilder> configureAction)
        {
            var builder = new WpfBuilder();
            configureAction?.Invoke(builder);
            return hostBuilder.ConfigureServices((context, services) =>
            {
                services.AddSingleton(builder);
                services.AddSingleton(builder.ApplicationType);
                foreach (var windowType in builder.WindowTypes)
                    services.AddSingleton(windowType);
                services.AddHostedService<WpfHostedService>();
            });
        }

        /// <summary>The application closes by the given mode, and its exit stops the host.</summary>
        public static IHostBuilder UseWpfLifetime(this IHostBuilder hostBuilder, ShutdownMode shutdownMode = ShutdownMode.OnLastWindowClose)
        {
            return hostBuilder.ConfigureServices((context, services) =>
                services.AddSingleton(new WpfLifetimeOptions { ShutdownMode = shutdownMode, StopHostOnExit = true }));
        }
    }

    internal sealed class WpfHostedService : IHostedService
    {
        private readonly IServiceProvider serviceProvider;
        private readonly WpfBuilder builder;
        private readonly IHostApplicationLifetime lifetime;
        private Application application;
        private Thread uiThread;

        public WpfHostedService(IServiceProvider serviceProvider, WpfBuilder builder, IHostApplicationLifetime lifetime)
        {
            this.serviceProvider = serviceProvider;
            this.builder = builder;
            this.lifetime = lifetime;
        }

        public Task StartAsync(CancellationToken cancellationToken)
        {
            var started = new TaskCompletionSource<bool>();
            uiThread = new Thread(() => Run(started)) { Name = "WPF", IsBackground = false };
            uiThread.SetApartmentState(ApartmentState.STA);
            uiThread.Start();
            return started.Task;
        }

        private void Run(TaskCompletionSource<bool> started)
        {
            var options = serviceProvider.GetService<WpfLifetimeOptions>() ?? new WpfLifetimeOptions();
            try
            {
                application = (Application)serviceProvider.GetRequiredService(builder.ApplicationType);
                application.ShutdownMode = options.ShutdownMode;
                if (options.StopHostOnExit)
                    application.Exit += (sender, e) => lifetime.StopApplication();
                foreach (var windowType in builder.WindowTypes)
                {
                    var window = (Window)serviceProvider.GetRequiredService(windowType);
                    // The first window is the main one, even when another window (a splash) was created before it.
                    if (windowType == builder.WindowTypes[0])
                        application.MainWindow = window;
                    window.Show();
                }
            }
            catch (Exception e)
            {
                started.TrySetException(e);
                return;
            }
            started.TrySetResult(true);
            application.Run();
        }

        public Task StopAsync(CancellationToken cancellationToken)
        {
            var app = application;
            if (app != null && uiThread != null && uiThread.IsAlive)
                app.Dispatcher.BeginInvoke(new Action(app.Shutdown));
            return Task.CompletedTask;
        }
    }
}
