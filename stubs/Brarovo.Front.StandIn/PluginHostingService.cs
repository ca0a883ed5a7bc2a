// Stand-in for the Front's plugin hosting service: keeps the connected plugin processes and shuts them down.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Brarovo.Front.Api.Ipc;

namespace Brarovo.Front.StandIn
{
    internal sealed class PluginHostingService : MarshalByRefObject, IPluginHostingService
    {
        private readonly IServiceProvider serviceProvider;
        private readonly List<PluginConnection> connections = new List<PluginConnection>();

        public PluginHostingService(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider ?? throw new ArgumentNullException(nameof(serviceProvider));
        }

        public override object InitializeLifetimeService() => null;

        /// <exception cref="ConnectionDeniedException">A running process is already connected under this plugin name.</exception>
        public ConnectionInfo Connect(int processId, int licenseModuleId, string pluginName, string pluginVersion, IShutdownSignal shutdownSignal)
        {
            if (pluginName == null)
                throw new ArgumentNullException(nameof(pluginName));
            if (shutdownSignal == null)
                throw new ArgumentNullException(nameof(shutdownSignal));

            lock (connections)
            {
                connections.RemoveAll(c => !IsRunning(c.ProcessId));
                if (connections.Any(c => c.PluginName == pluginName))
                {
                    Console.WriteLine($"Denied: {pluginName} (process {processId})");
                    throw new ConnectionDeniedException($"Plugin \"{pluginName}\" is already connected.");
                }
                connections.Add(new PluginConnection(processId, pluginName, shutdownSignal));
            }
            Console.WriteLine($"Connected: {pluginName} {pluginVersion} (process {processId}, module {licenseModuleId})");
            return new ConnectionInfo(Process.GetCurrentProcess().Id, serviceProvider);
        }

        /// <summary>Sends the shutdown signal to every connected plugin and forgets them.</summary>
        public void Stop()
        {
            PluginConnection[] stopping;
            lock (connections)
            {
                stopping = connections.ToArray();
                connections.Clear();
            }
            foreach (var connection in stopping)
            {
                try
                {
                    connection.ShutdownSignal.Shutdown();
                    Console.WriteLine($"Shutdown sent: {connection.PluginName}");
                }
                catch (Exception e)
                {
                    Console.WriteLine($"Shutdown of {connection.PluginName} failed: {e.Message}");
                }
            }
        }

        private static bool IsRunning(int processId)
        {
            try
            {
                using (var process = Process.GetProcessById(processId))
                    return !process.HasExited;
            }
            catch (ArgumentException)
            {
                return false;
            }
        }

        private sealed class PluginConnection
        {
            public PluginConnection(int processId, string pluginName, IShutdownSignal shutdownSignal)
            {
                ProcessId = processId;
                PluginName = pluginName;
                ShutdownSignal = shutdownSignal;
            }

            public int ProcessId { get; }
            public string PluginName { get; }
            public IShutdownSignal ShutdownSignal { get; }
        }
    }
}
