// Stand-in for the Front's cross-platform IPC side: serves the plugin hosting service over the RPC library and
// reaches each such plugin's shutdown signal on the RPC channel "ShutdownSignal-<plugin>" that its host serves.
using System;
using AdvancedRpcLib;
using AdvancedRpcLib.Extra;
using Brarovo.Front.Api.Ipc;
using Microsoft.Extensions.Logging.Abstractions;

namespace Brarovo.Front.StandIn
{
    internal static partial class Program
    {
        private static IRpcServerChannel rpcServer;

        /// <summary>Publishes the hosting service over the RPC library too.</summary>
        private static void StartRpcChannel(PluginHostingService hostingService)
        {
            rpcServer = RpcChannelFactory.CreateServerChannel(ServicePortName);
            rpcServer.ObjectRepository.RegisterSingleton(new RpcPluginHostingService(hostingService));
            rpcServer.ListenAsync();
        }
    }

    /// <summary>
    /// Plugins connected over the RPC library hand over a placeholder signal; the real one is served by their host.
    /// </summary>
    internal sealed class RpcPluginHostingService : MarshalByRefObject, IPluginHostingService
    {
        private readonly PluginHostingService hostingService;

        public RpcPluginHostingService(PluginHostingService hostingService)
        {
            this.hostingService = hostingService;
        }

        public override object InitializeLifetimeService() => null;

        public ConnectionInfo Connect(int processId, int licenseModuleId, string pluginName, string pluginVersion, IShutdownSignal shutdownSignal)
        {
            return hostingService.Connect(processId, licenseModuleId, pluginName, pluginVersion, new RpcShutdownSignal(pluginName));
        }

        private sealed class RpcShutdownSignal : IShutdownSignal
        {
            private readonly string pluginName;

            public RpcShutdownSignal(string pluginName)
            {
                this.pluginName = pluginName;
            }

            public void Shutdown()
            {
                using (var client = RpcChannelFactory.CreateClientChannel($"ShutdownSignal-{pluginName}", JsonSerializationRules.ShouldForceDefaultConstructor, NullLoggerFactory.Instance))
                {
                    client.ConnectAsync(TimeSpan.FromSeconds(5)).GetAwaiter().GetResult();
                    client.GetServerObjectAsync<IShutdownSignal>().GetAwaiter().GetResult().Shutdown();
                }
            }
        }
    }
}
