/*
 * Creates a separate AppDomain for one plugin, named after it, whose probing path and
 * configuration file come from the host setup, and lets callers build objects inside it through
 * Create<T>. In IPC mode it also records the plugin assembly's directory in the domain's data and
 * hooks AssemblyResolve, which probes that directory when normal binding fails. Dispose unloads
 * the domain and logs any failure instead of throwing it.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using Brarovo.Framework.Attributes.JetBrains;
using Brarovo.Front.Api.Host.Logging;

namespace Brarovo.Front.Api.Host
{
    internal sealed partial class PluginDomain : IDisposable
    {
        private const BindingFlags ConstructorBindingFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.CreateInstance;
        private const string PluginDirectoryKey = "probePath";

        [NotNull]
        private readonly AppDomain domain;

        public PluginDomain([NotNull] HostSetup setup, [NotNull] SerializableLog log)
        {
            if (setup == null)
                throw new ArgumentNullException(nameof(setup));
            if (log == null)
                throw new ArgumentNullException(nameof(log));

            this.log = log;

            domain = AppDomain.CreateDomain(setup.PluginName, AppDomain.CurrentDomain.Evidence, CreateDomainSetup(setup));

            if (setup.UseIpc)
            {
                domain.SetData(PluginDirectoryKey, Path.GetDirectoryName(setup.AssemblyPath));
                domain.AssemblyResolve += (_, args) => ResolveAssemblies(args);
            }

            log.InfoFormat("Created plugin domain “{0}” using “{1}”", 
                setup.PluginName, 
                domain.SetupInformation.ConfigurationFile);
        }

        public void Dispose()
        {
            log.Info("Unloading plugin domain...");
            try
            {
                AppDomain.Unload(domain);
            }
            catch (CannotUnloadAppDomainException e)
            {
                log.Error(e.Message);
            }
            catch (Exception e)
            {
                log.Error("Couldn't unload plugin domain", e);
            }
        }

        [NotNull]
        public T Create<T>(params object[] args) where T : MarshalByRefObject
        {
            // T's assembly and full type name are used to build the object in the plugin domain
            // through a public instance constructor matching args. Because T derives from
            // MarshalByRefObject, the caller receives a proxy.
            return (T) domain.CreateInstanceAndUnwrap(typeof(T).Assembly.FullName, typeof(T).FullName, false, ConstructorBindingFlags, null, args, null, null);
        }

        [NotNull]
        private AppDomainSetup CreateDomainSetup([NotNull] HostSetup hostSetup)
        {
            if (hostSetup == null)
                throw new ArgumentNullException(nameof(hostSetup));

            // For plugin "Foo": if "Plugins\Foo" exists beside the executing assembly, the path is
            // "Plugins\Foo;", otherwise "Plugins;".
            var privateBinPath = Path.Combine("Plugins", hostSetup.PluginName);
            if (!Directory.Exists(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) ?? string.Empty, privateBinPath)))
            {
                privateBinPath = "Plugins";
            }
            // A non-null PrivateBinPathProbe, even an empty one, excludes the application base
            // from probing, so only the private bin path is searched.
            var domainSetup = new AppDomainSetup
            {
                PrivateBinPath = privateBinPath + ";",
                PrivateBinPathProbe = string.Empty
            };

            // Використовуємо конфу плагіна, якщо вона лежить поряд зі збіркою плагіна.
            var pluginConfiguration = ConfigurationManager.OpenExeConfiguration(hostSetup.AssemblyPath);
            // OpenExeConfiguration looks for the assembly path plus ".config", e.g.
            // "Foo.dll.config".
            if (pluginConfiguration.HasFile)
            {
                domainSetup.ConfigurationFile = pluginConfiguration.FilePath;
            }

            return domainSetup;
        }

        private static Assembly ResolveAssemblies(ResolveEventArgs args)
        {
            // Reads the same key under which the constructor stores the plugin directory on the
            // plugin domain.
            var probePath = (string) AppDomain.CurrentDomain.GetData(PluginDirectoryKey);
            var asmName = new AssemblyName(args.Name);

            // Locations are enumerated lazily, so the first directory holding a matching file is
            // loaded and later ones are not probed. No match yields null, and binding fails as
            // usual.
            return LocationsToProbe()
                .Select(WithAssemblyIfFoundIn)
                .Where(asmRef => asmRef != null)
                .Select(Assembly.Load)
                .FirstOrDefault();

            [NotNull]
            IEnumerable<string> LocationsToProbe()
            {
                // A missing or dynamic requester has no usable location, so the executing
                // assembly's directory is probed instead; an empty location is skipped.
                var requestedBy = args.RequestingAssembly != null && !args.RequestingAssembly.IsDynamic
                    ? args.RequestingAssembly.Location
                    : Assembly.GetExecutingAssembly().Location;

                if (!string.IsNullOrEmpty(requestedBy))
                    yield return Path.GetDirectoryName(requestedBy);
                yield return probePath;
            }

            [CanBeNull]
            AssemblyName WithAssemblyIfFoundIn([NotNull] string dir)
            {
                var path = Path.Combine(dir, asmName.Name + ".dll");
                if (!File.Exists(path))
                    return null;

                var pathAsmName = AssemblyName.GetAssemblyName(path);
                // A file with the requested simple name is accepted only when its own assembly
                // name matches the requested reference.
                if (!AssemblyName.ReferenceMatchesDefinition(pathAsmName, asmName))
                    return null;

                return pathAsmName;
            }
        }
    }
}
