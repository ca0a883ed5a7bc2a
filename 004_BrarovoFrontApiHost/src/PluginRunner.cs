/*
 * Hosts one plugin inside its domain and keeps it running while the hosting service lives. The
 * constructor installs an unhandled-exception logger, picks a remoting or cross-platform
 * transport, and routes Trace output to the log. Run then loads and checks the plugin type,
 * registers the shutdown signal, connects to the service, watches the service process, and
 * prepares contexts, settings and culture. It then creates the plugin and blocks until the signal
 * is set, after which it disposes the plugin. Dispose releases the transport, disconnects this
 * object from remoting and removes the exception handler.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting;
using Brarovo.Framework.Attributes.JetBrains;
using Brarovo.Front.Api.Ipc;
using Brarovo.Front.Api.Host.Logging;

namespace Brarovo.Front.Api.Host
{
    internal sealed partial class PluginRunner : MarshalByRefObject, IDisposable
    {
        /// <summary>
        /// Also decides, in TryConnect, whether the real shutdown signal or a DummyShutdownSignal
        /// is passed to the service.
        /// </summary>
        private readonly bool useIpc;

        [NotNull]
        private readonly IPluginTransport transport;

        public PluginRunner([NotNull] SerializableLog log, bool useIpc)
        {
            this.log = log ?? throw new ArgumentNullException(nameof(log));
            this.useIpc = useIpc;

            AppDomain.CurrentDomain.UnhandledException += CurrentDomainOnUnhandledException;

            log.Info("Registering ipc channel...");
            transport = CreateTransport(log, useIpc);

            // The listener is added to the shared Trace.Listeners collection, so any Trace output
            // in this domain reaches the log.
            Trace.Listeners.Add(new TraceLogProxyListner(log));
        }

        [NotNull]
        private static IPluginTransport CreateTransport([NotNull] SerializableLog log, bool useIpc)
        {
            if (!useIpc)
                return new RemotingTransport(log);
            return new AdvancedRpcTransport(log);
        }

        public void Dispose()
        {
            transport.Dispose();

            RemotingServices.Disconnect(this);

            AppDomain.CurrentDomain.UnhandledException -= CurrentDomainOnUnhandledException;
        }

        /// <summary>
        /// A null lease keeps this remote object alive while Run blocks for as long as the plugin
        /// runs.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        public void Run(string assemblyPath, string className, string pluginName, string pluginVersion, int moduleId, string serviceUri)
        {
            if (assemblyPath == null)
                throw new ArgumentNullException(nameof(assemblyPath));
            if (className == null)
                throw new ArgumentNullException(nameof(className));
            if (pluginName == null)
                throw new ArgumentNullException(nameof(pluginName));
            if (serviceUri == null)
                throw new ArgumentNullException(nameof(serviceUri));

            // Each failing check logs its reason and returns normally, so the caller sees a
            // finished Run rather than an exception.
            var pluginType = TryGetPluginType(assemblyPath, className);
            if (pluginType == null)
                return;

            if (!CheckAndLogPluginVersion(pluginType, log))
                return;

            // Module ids must agree. An argument of 0 with no declared id passes, and an argument
            // of 5 with no declared id is refused. A declared 7 is refused for any argument other
            // than 7, including 0.
            var actualModuleId = VersionSpecificOperations.TryGetModuleId(pluginType);
            if (moduleId != 0 && actualModuleId == null)
            {
                log.Warn("Cannot load \"" + pluginName +"\", because \"" + className + "\" doesn't have LicenseModuleId");
                return;
            }
            if (actualModuleId != null && actualModuleId.Value != moduleId)
            {
                log.Warn($"Cannot load \"{pluginName}\", because of module id mismatch (expected {moduleId}, but actual {actualModuleId.Value})");
                return;
            }

            try
            {
                // A patching failure is logged as a warning and the plugin still starts.
                HarmonyPatcher.DoPatching();
                log.Info("Additional process search handler is enabled.");
            }
            catch (Exception ex)
            {
                log.Warn($"Unable to install an additional process search handler: {ex.Message}");
            }

            using (var shutdownSignal = new MarshallableEventWaitHandle())
            {
                // The signal is registered with the transport under the plugin name before
                // connecting. In IPC mode, Connect receives a dummy instead, so the real signal is
                // not exposed through that call.
                transport.RegisterShutdownSignalServer(pluginName, shutdownSignal);

                var connectionInfo = TryConnect(pluginName, pluginVersion, moduleId, shutdownSignal, serviceUri, log);
                if (connectionInfo == null)
                    return;

                // Exited is hooked and raising is enabled before HasExited is read. An exit after
                // this point raises the handler, and one that already happened is caught by the
                // check.
                using (var serviceProcess = Process.GetProcessById(connectionInfo.ServiceProcessId))
                {
                    serviceProcess.Exited += OnServiceExited;
                    serviceProcess.EnableRaisingEvents = true;
                    if (serviceProcess.HasExited)
                    {
                        log.Info("Service process has already exited.");
                        return;
                    }

                    // Contexts, settings redirection and culture are all set up before the plugin
                    // is constructed, so its constructor already sees them.
                    VersionSpecificOperations.InitializePluginContextsAndCurrentVersion(connectionInfo.ServiceProvider, shutdownSignal, log);
                    log.Info("Plugin context initialized, creating plugin instance...");

                    var configPath = VersionSpecificOperations.TryGetConfigurationDirectory(connectionInfo.ServiceProvider);
                    if (configPath != null)
                    {
                        TryRedirectPluginConfiguration(pluginType, configPath);
                    }

                    VersionSpecificOperations.InitializePluginCulture();

                    // The instance is cast to IDisposable; a plugin type that does not implement
                    // it fails the cast and is logged as a creation failure.
                    var plugin = TryCreatePluginInstance<IDisposable>(pluginType);
                    if (plugin == null)
                        return;
                    log.InfoFormat("Instance of \"{0}\" created", className);

                    // Blocks until something calls Shutdown on the signal, for example
                    // OnServiceExited.
                    shutdownSignal.Wait();
                    // Unhooking before disposing means a service exit during plugin disposal no
                    // longer sets the signal or arms the watchdog.
                    serviceProcess.EnableRaisingEvents = false;
                    serviceProcess.Exited -= OnServiceExited;

                    TryDisposePlugin(plugin);
                }

                // When the service process exits, this releases the Wait above. It also arms a
                // 15-second watchdog that ends the process with -1 if disposal and shutdown have
                // not finished by then.
                void OnServiceExited(object s, EventArgs e)
                {
                    log.Info("Service process exited.");
                    shutdownSignal.Shutdown();
                    HangWatchdog.ForceShutdownIn(HangWatchdog.OrphanShutdownTimeout);
                }
            }
        }

        /// <summary>
        /// ExceptionObject is cast to Exception and logged; the runtime's handling of the exception
        /// is otherwise unchanged.
        /// </summary>
        private void CurrentDomainOnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            log.Error("UnhandledException in plugin domain:", (Exception)e.ExceptionObject);
        }

        [CanBeNull]
        private ConnectionInfo TryConnect(
            [NotNull] string pluginName, 
            [CanBeNull] string pluginVersion, 
            int licenseModuleId, 
            [NotNull] IShutdownSignal shutdownSignal, 
            [NotNull] string serviceUri, 
            [NotNull] SerializableLog log)
        {
            if (pluginName == null)
                throw new ArgumentNullException(nameof(pluginName));
            if (shutdownSignal == null)
                throw new ArgumentNullException(nameof(shutdownSignal));
            if (serviceUri == null)
                throw new ArgumentNullException(nameof(serviceUri));
            if (log == null)
                throw new ArgumentNullException(nameof(log));

            var service = transport.GetRemoteObjectProxy<IPluginHostingService>(serviceUri);

            // In IPC mode, a DummyShutdownSignal is sent in place of the real one.
            var remoteShutdownSignal = useIpc ? new DummyShutdownSignal() : shutdownSignal;

            try
            {
                // Sends the current process id, module id, name and version. A denied connection,
                // or any other failure, is logged as a warning and yields null, which ends Run
                // quietly.
                return service.Connect(Process.GetCurrentProcess().Id, licenseModuleId, pluginName, pluginVersion, remoteShutdownSignal);
            }
            catch (ConnectionDeniedException e)
            {
                log.Warn(e.Message);
                return null;
            }
            catch (Exception e)
            {
                log.Warn(e.Message);
                return null;
            }
        }

        [CanBeNull]
        private Type TryGetPluginType([NotNull] string assemblyPath, [NotNull] string className)
        {
            if (assemblyPath == null)
                throw new ArgumentNullException(nameof(assemblyPath));
            if (className == null)
                throw new ArgumentNullException(nameof(className));

            try
            {
                // Setting throwOnError to true turns a missing class into an exception, so every
                // load or lookup failure ends in the single logged null result.
                return Assembly.LoadFrom(assemblyPath).GetType(className, true, false);
            }
            catch (Exception e)
            {
                log.Error("Couldn't load plugin type, loader thrown an exception:", e);
                return null;
            }
        }

        private void TryRedirectPluginConfiguration([NotNull] Type pluginType, string configDirPath)
        {
            var config = ConfigurationManager.OpenExeConfiguration(pluginType.Assembly.Location);
            var applicationSettings = config.SectionGroups["applicationSettings"];
            if (applicationSettings == null)
                return;

            // For example, directory "D:\cfg" and plugin config "C:\P\Foo.dll.config" give
            // "D:\cfg\Foo.dll.config"; the original path is also handed to Apply.
            var fileName = Path.Combine(configDirPath, Path.GetFileName(config.FilePath));
            var provider = new PluginSettingsProvider { ApplicationName = pluginType.FullName };
            provider.Initialize(null, null);
            foreach (var section in applicationSettings.Sections.Cast<ClientSettingsSection>())
            {
                // A section is used only if its name is the full name of an
                // ApplicationSettingsBase subclass in the plugin assembly that has a static
                // "Default" property of that same type; other sections are skipped.
                var settingsType = pluginType.Assembly.GetType(section.SectionInformation.Name);
                if (settingsType == null || !settingsType.IsSubclassOf(typeof(ApplicationSettingsBase)))
                    continue;

                var defaultProperty = settingsType.GetProperty("Default", settingsType);
                if (defaultProperty == null)
                    continue;

                var settings = (ApplicationSettingsBase)defaultProperty.GetMethod.Invoke(null, new object[0]);

                // A failure for one settings type is logged, and the loop moves on to the next
                // section.
                try
                {
                    if (provider.Apply(settings, fileName, config.FilePath))
                    {
                        log.Info("Plugin configuration provider is attached to \"Default\" instance of type \"" + settingsType.FullName + "\".");
                    }
                }
                catch (Exception e)
                {
                    log.Error("Couldn't correctly perform plugin settings redirection for \"" + settingsType.FullName + "\" , exception thrown:", e);
                }
            }
        }

        [CanBeNull]
        private T TryCreatePluginInstance<T>([NotNull] Type pluginType) where T : class
        {
            T value;
            try
            {
                // Requires a public parameterless constructor. TargetInvocationException wraps
                // what the constructor itself threw, so its inner exception is logged separately.
                value = (T)Activator.CreateInstance(pluginType);
            }
            catch (TargetInvocationException e)
            {
                log.Error("Couldn't create plugin instance, constructor thrown an exception:", e);
                log.Error("InnerException:", e.InnerException);
                return null;
            }
            catch (Exception e)
            {
                log.Error("Couldn't create plugin instance, constructor thrown an exception:", e);
                return null;
            }
            return value;
        }

        private void TryDisposePlugin([NotNull] IDisposable plugin)
        {
            if (plugin == null)
                throw new ArgumentNullException(nameof(plugin));

            log.Info("Disposing plugin...");
            // Exceptions from the plugin's Dispose are logged and swallowed, so Run can return
            // normally.
            try
            {
                plugin.Dispose();
            }
            catch (Exception e)
            {
                log.Error("Couldn't dispose plugin:", e);
            }
        }

        private static bool CheckAndLogPluginVersion([NotNull] Type pluginType, [NotNull] SerializableLog log)
        {
            if (pluginType == null)
                throw new ArgumentNullException(nameof(pluginType));
            if (log == null)
                throw new ArgumentNullException(nameof(log));

            // Null means the type implements none of the supported plugin interfaces, which makes
            // Run stop before any connection is made.
            var typeName = VersionSpecificOperations.InitializeApiVersionAndGetName(pluginType);
            if (typeName == null)
            {
                log.ErrorFormat("Plugin of type \"{0}\" implements none of supported Brarovo.Front.Api.Vx.IFrontPlugin interfaces.", pluginType.FullName);
                return false;
            }

            log.Info("Initialized as " + typeName + " plugin.");
            return true;
        }

        private sealed partial class TraceLogProxyListner : TraceListener
        {
            public TraceLogProxyListner([NotNull] SerializableLog log)
            {
                this.log = log ?? throw new ArgumentNullException(nameof(log));
            }

            /// <summary>
            /// Every overload funnels into the string TraceEvent below, so filtering and level
            /// mapping live in one place; null data becomes an empty message.
            /// </summary>
            public override void TraceData(TraceEventCache eventCache, string source, TraceEventType eventType, int id, object data)
            {
                TraceEvent(eventCache, source, eventType, id, data?.ToString() ?? string.Empty);
            }

            public override void TraceData(TraceEventCache eventCache, string source, TraceEventType eventType, int id, params object[] data)
            {
                // An array of values is joined with ", ", e.g. {1, "a"} gives "1, a".
                TraceEvent(eventCache, source, eventType, id, string.Join(", ", data));
            }

            public override void TraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id,
                string format, params object[] args)
            {
                TraceEvent(eventCache, source, eventType, id, string.Format(format, args));
            }

            public override void TraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id, string message)
            {
                if (message == null)
                    return;

                // A configured Filter sees the event with its source, type and id, and can drop it
                // before it is logged.
                if (Filter != null && !Filter.ShouldTrace(eventCache, source, eventType, id, message, null, null, null))
                    return;

                // Critical and Error go to Error, Warning to Warn, and Information and Verbose to
                // Info. Activity events such as Start and Stop are dropped, and any other value
                // throws.
                switch (eventType)
                {
                    case TraceEventType.Critical:
                    case TraceEventType.Error:
                        log.Error(message);
                        break;
                    case TraceEventType.Warning:
                        log.Warn(message);
                        break;
                    case TraceEventType.Information:
                    case TraceEventType.Verbose:
                        log.Info(message);
                        break;
                    case TraceEventType.Start:
                    case TraceEventType.Stop:
                    case TraceEventType.Suspend:
                    case TraceEventType.Resume:
                    case TraceEventType.Transfer:
                        break;
                    default:
                        throw new ArgumentOutOfRangeException(nameof(eventType), eventType, null);
                }
            }

            public override void Write(string message)
            {
                if (message == null)
                    return;

                // Plain writes are filtered as Verbose events with id -1 and logged at Info.
                if (Filter != null && !Filter.ShouldTrace(new TraceEventCache(), string.Empty, TraceEventType.Verbose,
                        -1, message, null, null, null))
                {
                    return;
                }

                log.Info(message);
            }

            public override void WriteLine(string message)
            {
                // WriteLine adds no line break; each call becomes its own log entry, the same as
                // Write.
                Write(message);
            }
        }
    }
}
