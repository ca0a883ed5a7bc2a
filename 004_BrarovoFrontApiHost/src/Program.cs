/*
 * Entry point of the plugin host process. It parses arguments, starts JIT profiling next to the
 * plugin assembly when that directory exists, hides the console on request, and runs the plugin
 * through a PluginRunner created inside a separate PluginDomain. A Log wraps the whole run and is
 * passed to other code as a SerializableLog, and an unhandled-exception handler is attached for
 * the duration of the run. After shutdown, the watchdog is armed to force the process to end
 * within its timeout.
 */
using System;
using System.Runtime;

using Brarovo.Front.Api.Host.ConsoleUtils;
using Brarovo.Front.Api.Host.Logging;
using System.IO;
using System.Reflection;

namespace Brarovo.Front.Api.Host
{
    /// <summary>
    /// Represents main class of plugin process
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// Application main enrty point
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            // A null result ends the process before any log exists.
            var settings = HostSetup.TryParse(args);
            if (settings == null)
            {
                return;
            }

            var pluginDir = Path.GetDirectoryName(settings.AssemblyPath);
            if (Directory.Exists(pluginDir))
            {
                // The profile file is named after the plugin, so each plugin keeps its own JIT
                // profile in its own directory.
                ProfileOptimization.SetProfileRoot(pluginDir);
                ProfileOptimization.StartProfile(settings.PluginName + ".jitprofile");
            }
            var isConsoleVisible = ConsoleWindow.Exists();
            if (isConsoleVisible && settings.HideWindow)
            {
                ConsoleWindow.Hide();
                isConsoleVisible = false;
            }

            using (var log = new Log(settings.LogFilePath, isConsoleVisible, settings))
            {
                var serializableLog = new SerializableLog(log);
                UnhandledExceptionEventHandler unhandledExceptionHandler = (o, e) => OnHostDomainUnhandledException(e, serializableLog);
                AppDomain.CurrentDomain.UnhandledException += unhandledExceptionHandler;

                using (var hostingDomain = new PluginDomain(settings, serializableLog))
                {
                    using (var pluginRunner = hostingDomain.Create<PluginRunner>(serializableLog, settings.UseIpc))
                    {
                        pluginRunner.Run(settings.AssemblyPath, settings.ClassName, settings.PluginName, settings.PluginVersion, settings.LicenseModuleId, GetServiceUri());
                    }
                }

                // The handler is detached only after the runner and the domain have been disposed,
                // so failures during their disposal are still logged.
                AppDomain.CurrentDomain.UnhandledException -= unhandledExceptionHandler;
                serializableLog.Info("Shutdown completed");
            }

            // This runs after the log has been disposed, so anything that keeps the process alive
            // past shutdown is ended by the watchdog.
            HangWatchdog.ForceShutdownIn(HangWatchdog.ShutdownCompleteTimeout);
        }

        private static void OnHostDomainUnhandledException(UnhandledExceptionEventArgs e, SerializableLog log)
        {
            log.Error("UnhandledException in host domain:", (Exception)e.ExceptionObject);
        }

        private static string GetServiceUri()
        {
            string version = Assembly.GetEntryAssembly().GetCustomAttribute<AssemblyFileVersionAttribute>()?.Version ?? string.Empty;
            string serviceName = $"v{version}/PluginHostingService";
            return new UriBuilder("ipc", "Brarovo.Front.Api.Service", -1, serviceName).ToString();
        }
    }
}
