/*
 * Selects and drives one of several registered plugin-API implementations from static state.
 * Static initializers fill a shared list with one instance per implementation class.
 * InitializePluginContextsAndCurrentVersion runs context setup on every one of them.
 * InitializeApiVersionAndGetName picks the first whose name test accepts a plugin type and stores
 * it as the current target. The culture, module-id and configuration-directory calls go only to
 * that stored target, and they do nothing or return null while it is unset. The expected order is
 * context setup, then version selection, then the target-specific calls.
 */
using Brarovo.Front.Api.Attributes;
using Brarovo.Front.Api.Data.Organization;
using Brarovo.Front.Api.Host.Logging;
using Brarovo.Front.Api.Ipc;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace Brarovo.Front.Api.Host
{
    /// <summary>
    /// All state lives in static fields, so a later call to InitializeApiVersionAndGetName replaces
    /// the target for every caller in the process.
    /// </summary>
    internal static class VersionSpecificOperations
    {
        /// <summary>
        /// Each flag exists only to run RegisterVersion during static initialization. Static
        /// initializers run in textual order, so this order is the order of the versions list and
        /// therefore the probe order: V10Preview1, V10, V7, V8, V9Preview6, V9Preview7, V9.
        /// Reordering these lines changes which implementation wins when more than one accepts a
        /// type.
        /// </summary>
        private static readonly bool RegisteredV10Preview1 = RegisterVersion<V10Preview1SpecificOperations>();
        private static readonly bool RegisteredV10 = RegisterVersion<V10SpecificOperations>();
        private static readonly bool RegisteredV7 = RegisterVersion<V7SpecificOperations>();
        private static readonly bool RegisteredV8 = RegisterVersion<V8SpecificOperations>();
        private static readonly bool RegisteredV9Preview6 = RegisterVersion<V9Preview6SpecificOperations>();
        private static readonly bool RegisteredV9Preview7 = RegisterVersion<V9Preview7SpecificOperations>();
        private static readonly bool RegisteredV9 = RegisterVersion<V9SpecificOperations>();

        /// <summary>
        /// The static wrappers below call InitializePluginContext on every implementation of this
        /// contract, but call the other members only on the selected target.
        /// </summary>
        private interface IVersionSpecificImplementation
        {
            void InitializePluginContext(IServiceProvider services, IShutdownSignal shutdownSignal, SerializableLog log);
            void InitializeCulture();
            int? TryGetModuleId(Type pluginType);
            /// <summary>
            /// A null result is what lets the version search move on to the next registered entry.
            /// A non-null name marks this implementation as the one to use for the type.
            /// </summary>
            string TryGetApiVersionName(Type pluginType);
            string TryGetConfigurationDirectory(IServiceProvider services);
        }

        /// <summary>
        /// The members of this class match those of every sibling class below, except for the name
        /// string that TryGetApiVersionName returns.
        /// </summary>
        private sealed class V10Preview1SpecificOperations : IVersionSpecificImplementation
        {
            void IVersionSpecificImplementation.InitializePluginContext(IServiceProvider services, IShutdownSignal shutdownSignal, SerializableLog log)
            {
                // Hands the services, the shutdown signal's Shutdown member as a callback, and the
                // log to PluginContext. InitializeCulture later reads PluginContext.Operations, so
                // this has to run first.
                PluginContext.Initialize(services, shutdownSignal.Shutdown, log);
                // Installs the .NET Remoting disconnect routine as the static Disconnect hook.
                // Every registered implementation assigns this same routine, so running all of
                // them leaves one consistent value.
                RemotingHelpers.DisconnectableMarshalByRefObject.Disconnect = System.Runtime.Remoting.RemotingServices.Disconnect;
            }

            void IVersionSpecificImplementation.InitializeCulture()
            {
                // Depends on PluginContext having been initialized. The settings supply both the
                // formatting culture and the UI culture.
                IHostTerminalSettings settings = PluginContext.Operations.GetHostTerminalSettings();
                // The chained assignment first sets the process-wide default for threads created
                // later, then sets the calling thread. The calling thread already exists, so it
                // would not pick up the new default on its own.
                Thread.CurrentThread.CurrentCulture = CultureInfo.DefaultThreadCurrentCulture = settings.Culture;
                Thread.CurrentThread.CurrentUICulture = CultureInfo.DefaultThreadCurrentUICulture = settings.UICulture;
            }

            /// <summary>
            /// Reads the module id only from a PluginLicenseModuleIdAttribute placed directly on
            /// the plugin type; a type without one yields null.
            /// </summary>
            int? IVersionSpecificImplementation.TryGetModuleId(Type pluginType) => TryGetModuleIdFromAttribute<PluginLicenseModuleIdAttribute>(pluginType, a => a.ModuleId);

            string IVersionSpecificImplementation.TryGetApiVersionName(Type pluginType)
            {
                if (pluginType == null) throw new ArgumentNullException(nameof(pluginType));

                // Any type assignable to IFrontPlugin yields the name, including the interface
                // itself or a class that implements it through a base class. Any other type yields
                // null, so the probe continues with the next entry.
                return typeof(Front.Api.IFrontPlugin).IsAssignableFrom(pluginType)
                    ? "V10Preview1"
                    : null;
            }

            /// <summary>
            /// Asks the given provider for IPluginIntegrationService. When the provider returns
            /// null, the null-conditional call short-circuits and the result is null instead of an
            /// exception.
            /// </summary>
            string IVersionSpecificImplementation.TryGetConfigurationDirectory(IServiceProvider services) => ((IPluginIntegrationService)services.GetService(typeof(IPluginIntegrationService)))?.GetConfigsDirectoryPath();
        }

        private sealed class V10SpecificOperations : IVersionSpecificImplementation
        {
            void IVersionSpecificImplementation.InitializePluginContext(IServiceProvider services, IShutdownSignal shutdownSignal, SerializableLog log)
            {
                PluginContext.Initialize(services, shutdownSignal.Shutdown, log);
                RemotingHelpers.DisconnectableMarshalByRefObject.Disconnect = System.Runtime.Remoting.RemotingServices.Disconnect;
            }

            void IVersionSpecificImplementation.InitializeCulture()
            {
                IHostTerminalSettings settings = PluginContext.Operations.GetHostTerminalSettings();
                Thread.CurrentThread.CurrentCulture = CultureInfo.DefaultThreadCurrentCulture = settings.Culture;
                Thread.CurrentThread.CurrentUICulture = CultureInfo.DefaultThreadCurrentUICulture = settings.UICulture;
            }

            int? IVersionSpecificImplementation.TryGetModuleId(Type pluginType) => TryGetModuleIdFromAttribute<PluginLicenseModuleIdAttribute>(pluginType, a => a.ModuleId);


            string IVersionSpecificImplementation.TryGetApiVersionName(Type pluginType)
            {
                if (pluginType == null) throw new ArgumentNullException(nameof(pluginType));

                return typeof(Front.Api.IFrontPlugin).IsAssignableFrom(pluginType)
                    ? "V10"
                    : null;
            }

            string IVersionSpecificImplementation.TryGetConfigurationDirectory(IServiceProvider services) => ((IPluginIntegrationService)services.GetService(typeof(IPluginIntegrationService)))?.GetConfigsDirectoryPath();
        }

        private sealed class V7SpecificOperations : IVersionSpecificImplementation
        {
            void IVersionSpecificImplementation.InitializePluginContext(IServiceProvider services, IShutdownSignal shutdownSignal, SerializableLog log)
            {
                PluginContext.Initialize(services, shutdownSignal.Shutdown, log);
                RemotingHelpers.DisconnectableMarshalByRefObject.Disconnect = System.Runtime.Remoting.RemotingServices.Disconnect;
            }

            void IVersionSpecificImplementation.InitializeCulture()
            {
                IHostTerminalSettings settings = PluginContext.Operations.GetHostTerminalSettings();
                Thread.CurrentThread.CurrentCulture = CultureInfo.DefaultThreadCurrentCulture = settings.Culture;
                Thread.CurrentThread.CurrentUICulture = CultureInfo.DefaultThreadCurrentUICulture = settings.UICulture;
            }

            int? IVersionSpecificImplementation.TryGetModuleId(Type pluginType) => TryGetModuleIdFromAttribute<PluginLicenseModuleIdAttribute>(pluginType, a => a.ModuleId);

            string IVersionSpecificImplementation.TryGetApiVersionName(Type pluginType)
            {
                if (pluginType == null) throw new ArgumentNullException(nameof(pluginType));

                return typeof(Front.Api.IFrontPlugin).IsAssignableFrom(pluginType)
                    ? "V7"
                    : null;
            }

            string IVersionSpecificImplementation.TryGetConfigurationDirectory(IServiceProvider services) => ((IPluginIntegrationService)services.GetService(typeof(IPluginIntegrationService)))?.GetConfigsDirectoryPath();
        }

        private sealed class V8SpecificOperations : IVersionSpecificImplementation
        {
            void IVersionSpecificImplementation.InitializePluginContext(IServiceProvider services, IShutdownSignal shutdownSignal, SerializableLog log)
            {
                PluginContext.Initialize(services, shutdownSignal.Shutdown, log);
                RemotingHelpers.DisconnectableMarshalByRefObject.Disconnect = System.Runtime.Remoting.RemotingServices.Disconnect;
            }

            void IVersionSpecificImplementation.InitializeCulture()
            {
                IHostTerminalSettings settings = PluginContext.Operations.GetHostTerminalSettings();
                Thread.CurrentThread.CurrentCulture = CultureInfo.DefaultThreadCurrentCulture = settings.Culture;
                Thread.CurrentThread.CurrentUICulture = CultureInfo.DefaultThreadCurrentUICulture = settings.UICulture;
            }

            int? IVersionSpecificImplementation.TryGetModuleId(Type pluginType) => TryGetModuleIdFromAttribute<PluginLicenseModuleIdAttribute>(pluginType, a => a.ModuleId);

            string IVersionSpecificImplementation.TryGetApiVersionName(Type pluginType)
            {
                if (pluginType == null) throw new ArgumentNullException(nameof(pluginType));

                return typeof(Front.Api.IFrontPlugin).IsAssignableFrom(pluginType)
                    ? "V8"
                    : null;
            }

            string IVersionSpecificImplementation.TryGetConfigurationDirectory(IServiceProvider services) => ((IPluginIntegrationService)services.GetService(typeof(IPluginIntegrationService)))?.GetConfigsDirectoryPath();
        }

        private sealed class V9Preview6SpecificOperations : IVersionSpecificImplementation
        {
            void IVersionSpecificImplementation.InitializePluginContext(IServiceProvider services, IShutdownSignal shutdownSignal, SerializableLog log)
            {
                PluginContext.Initialize(services, shutdownSignal.Shutdown, log);
                RemotingHelpers.DisconnectableMarshalByRefObject.Disconnect = System.Runtime.Remoting.RemotingServices.Disconnect;
            }

            void IVersionSpecificImplementation.InitializeCulture()
            {
                IHostTerminalSettings settings = PluginContext.Operations.GetHostTerminalSettings();
                Thread.CurrentThread.CurrentCulture = CultureInfo.DefaultThreadCurrentCulture = settings.Culture;
                Thread.CurrentThread.CurrentUICulture = CultureInfo.DefaultThreadCurrentUICulture = settings.UICulture;
            }

            int? IVersionSpecificImplementation.TryGetModuleId(Type pluginType) => TryGetModuleIdFromAttribute<PluginLicenseModuleIdAttribute>(pluginType, a => a.ModuleId);

            string IVersionSpecificImplementation.TryGetApiVersionName(Type pluginType)
            {
                if (pluginType == null) throw new ArgumentNullException(nameof(pluginType));

                return typeof(Front.Api.IFrontPlugin).IsAssignableFrom(pluginType)
                    ? "V9Preview6"
                    : null;
            }

            string IVersionSpecificImplementation.TryGetConfigurationDirectory(IServiceProvider services) => ((IPluginIntegrationService)services.GetService(typeof(IPluginIntegrationService)))?.GetConfigsDirectoryPath();
        }

        private sealed class V9Preview7SpecificOperations : IVersionSpecificImplementation
        {
            void IVersionSpecificImplementation.InitializePluginContext(IServiceProvider services, IShutdownSignal shutdownSignal, SerializableLog log)
            {
                PluginContext.Initialize(services, shutdownSignal.Shutdown, log);
                RemotingHelpers.DisconnectableMarshalByRefObject.Disconnect = System.Runtime.Remoting.RemotingServices.Disconnect;
            }

            void IVersionSpecificImplementation.InitializeCulture()
            {
                IHostTerminalSettings settings = PluginContext.Operations.GetHostTerminalSettings();
                Thread.CurrentThread.CurrentCulture = CultureInfo.DefaultThreadCurrentCulture = settings.Culture;
                Thread.CurrentThread.CurrentUICulture = CultureInfo.DefaultThreadCurrentUICulture = settings.UICulture;
            }

            int? IVersionSpecificImplementation.TryGetModuleId(Type pluginType) => TryGetModuleIdFromAttribute<PluginLicenseModuleIdAttribute>(pluginType, a => a.ModuleId);

            string IVersionSpecificImplementation.TryGetApiVersionName(Type pluginType)
            {
                if (pluginType == null) throw new ArgumentNullException(nameof(pluginType));

                return typeof(Front.Api.IFrontPlugin).IsAssignableFrom(pluginType)
                    ? "V9Preview7"
                    : null;
            }

            string IVersionSpecificImplementation.TryGetConfigurationDirectory(IServiceProvider services) => ((IPluginIntegrationService)services.GetService(typeof(IPluginIntegrationService)))?.GetConfigsDirectoryPath();
        }

        private sealed class V9SpecificOperations : IVersionSpecificImplementation
        {
            void IVersionSpecificImplementation.InitializePluginContext(IServiceProvider services, IShutdownSignal shutdownSignal, SerializableLog log)
            {
                PluginContext.Initialize(services, shutdownSignal.Shutdown, log);
                RemotingHelpers.DisconnectableMarshalByRefObject.Disconnect = System.Runtime.Remoting.RemotingServices.Disconnect;
            }

            void IVersionSpecificImplementation.InitializeCulture()
            {
                IHostTerminalSettings settings = PluginContext.Operations.GetHostTerminalSettings();
                Thread.CurrentThread.CurrentCulture = CultureInfo.DefaultThreadCurrentCulture = settings.Culture;
                Thread.CurrentThread.CurrentUICulture = CultureInfo.DefaultThreadCurrentUICulture = settings.UICulture;
            }

            int? IVersionSpecificImplementation.TryGetModuleId(Type pluginType) => TryGetModuleIdFromAttribute<PluginLicenseModuleIdAttribute>(pluginType, a => a.ModuleId);

            string IVersionSpecificImplementation.TryGetApiVersionName(Type pluginType)
            {
                if (pluginType == null) throw new ArgumentNullException(nameof(pluginType));

                return typeof(Front.Api.IFrontPlugin).IsAssignableFrom(pluginType)
                    ? "V9"
                    : null;
            }

            string IVersionSpecificImplementation.TryGetConfigurationDirectory(IServiceProvider services) => ((IPluginIntegrationService)services.GetService(typeof(IPluginIntegrationService)))?.GetConfigsDirectoryPath();
        }

        private static bool RegisterVersion<T>() where T : IVersionSpecificImplementation, new()
        {
            // The versions field is declared below without an initializer, so it is still null
            // when the first static flag runs. This line creates the list on that first call and
            // reuses it afterwards. An initializer on the versions field would run after the
            // flags, because static initializers go in textual order, and it would replace the
            // filled list with an empty one.
            versions = versions ?? new List<IVersionSpecificImplementation>();
            // Each call adds one new instance. Registering the same type twice would therefore add
            // it twice, and it would be initialized and probed twice.
            versions.Add(new T());

            // The value is returned only so the call can initialize a static readonly field.
            return true;
        }

        /// <summary>
        /// Only RegisterVersion adds to this list, and only during static initialization; nothing
        /// shown removes entries.
        /// </summary>
        private static List<IVersionSpecificImplementation> versions;
        /// <summary>
        /// Null until InitializeApiVersionAndGetName finds a match, and set back to null when a
        /// later call finds none.
        /// </summary>
        private static IVersionSpecificImplementation targetApiVersion;

        public static void InitializePluginContextsAndCurrentVersion(IServiceProvider services, IShutdownSignal shutdownSignal, SerializableLog log)
        {
            if (services == null) throw new ArgumentNullException(nameof(services));
            if (shutdownSignal == null) throw new ArgumentNullException(nameof(shutdownSignal));
            if (log == null) throw new ArgumentNullException(nameof(log));

            // Runs context setup on every registered implementation, not only the target, and can
            // run before any target is chosen. If one entry throws, the loop stops and the later
            // entries are not initialized.
            versions.ForEach(i => i.InitializePluginContext(services, shutdownSignal, log));
        }

        /// <summary>
        /// Does nothing when no target is selected. Otherwise the plugin context must already be
        /// set up, because the implementation reads host settings through it.
        /// </summary>
        public static void InitializePluginCulture() => targetApiVersion?.InitializeCulture();

        public static int? TryGetModuleId(Type pluginType)
        {
            // The null check comes before the target check, so a null type throws even when no
            // target is selected.
            if (pluginType == null) throw new ArgumentNullException(nameof(pluginType));

            // Returns null both when no target is selected and when the type carries no module-id
            // attribute, so callers cannot tell these two cases apart from the result.
            return targetApiVersion?.TryGetModuleId(pluginType);
        }

        /// <summary>
        /// Probes every registered version and keeps the first whose TryGetApiVersionName returns a
        /// name. It sets targetApiVersion as a side effect, so call it before the culture,
        /// module-id and config-directory calls.
        /// </summary>
        public static string InitializeApiVersionAndGetName(Type pluginType)
        {
            // Select is lazy, so entries after the first match are never asked for a name.
            if (pluginType == null) throw new ArgumentNullException(nameof(pluginType));

            (var implementation, var versionName) = versions
                .Select(v => (version : v, versionName : v.TryGetApiVersionName(pluginType)))
                .FirstOrDefault(x => x.versionName != null);

            // With the list as registered, an IFrontPlugin type first reaches V10Preview1, which
            // returns "V10Preview1", so FirstOrDefault stops there without calling the other six.
            // If no entry returns a name, FirstOrDefault yields the default tuple, so
            // implementation and versionName are both null and the target is cleared.
            targetApiVersion = implementation;
            // For example, a type that does not implement IFrontPlugin gets null from all seven
            // entries, leaves the target null and returns null here.
            return versionName;
        }

        public static string TryGetConfigurationDirectory(IServiceProvider services)
        {
            if (services == null) throw new ArgumentNullException(nameof(services));

            // Follows the same null-target rule as TryGetModuleId. A provider that does not hold
            // IPluginIntegrationService also gives null.
            return targetApiVersion?.TryGetConfigurationDirectory(services);
        }

        private static int? TryGetModuleIdFromAttribute<TAttribute>(Type pluginType, Func<TAttribute, int> getModuleId) where TAttribute : Attribute
        {
            // Passing false ignores attributes inherited from base classes. SingleOrDefault
            // returns null when no attribute is present, but throws InvalidOperationException if
            // the attribute is applied more than once.
            TAttribute moduleAttribute = pluginType.GetCustomAttributes<TAttribute>(false).SingleOrDefault();
            if (moduleAttribute == null) return null;

            // The selector turns the found attribute into the id; every caller shown passes one
            // that reads ModuleId.
            return getModuleId(moduleAttribute);
        }
    }
}
