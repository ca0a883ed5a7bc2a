/*
 * Implements the plugin transport over an AdvancedRpcLib client channel. The constructor creates
 * the channel, sends the library's logging into the serializable log, and starts connecting
 * without waiting. GetRemoteObjectProxy blocks until that connection task finishes, then
 * synchronously fetches a server object proxy of the requested type. RegisterShutdownSignalServer
 * opens a named server channel that exposes the given shutdown signal as a singleton. Dispose
 * closes both channels.
 */
using System;
using System.Threading.Tasks;
using AdvancedRpcLib;
using AdvancedRpcLib.Extra;
using Microsoft.Extensions.Logging;
using Brarovo.Front.Api.Host.Logging;
using Brarovo.Front.Api.Ipc;

namespace Brarovo.Front.Api.Host
{
    internal sealed partial class AdvancedRpcTransport : IPluginTransport
    {
        private readonly IRpcClientChannel client;
        private readonly Task connectionWaiter;
        private IRpcServerChannel shutdownSignalServer;

        public AdvancedRpcTransport(SerializableLog log)
        {
            this.log = log ?? throw new ArgumentNullException(nameof(log));

            client = RpcChannelFactory.CreateClientChannel("Brarovo.Front.Api.Service", JsonSerializationRules.ShouldForceDefaultConstructor, LoggerFactory.Create(builder => builder.AddProvider(new SerializableLogProvider(log))));
            // The connect task is kept rather than awaited, so construction returns at once and a
            // failed connection only shows up when a proxy is requested.
            connectionWaiter = client.ConnectAsync(TimeSpan.Zero);
        }

        public void Dispose()
        {
            client?.Dispose();
            shutdownSignalServer?.Dispose();
        }

        public T GetRemoteObjectProxy<T>(string url)
        {
            // Waiting on a faulted task rethrows the failure wrapped in an AggregateException, so
            // every proxy request fails the same way once connecting has failed.
            if (!connectionWaiter.IsCompleted)
            {
                connectionWaiter.Wait();
            }

            return client.GetServerObjectAsync<T>().GetAwaiter().GetResult();
        }

        public void RegisterShutdownSignalServer(string pluginName, IShutdownSignal shutdownSignal)
        {
            if (shutdownSignal == null)
            {
                throw new ArgumentNullException(nameof(shutdownSignal));
            }

            string pipeName = $"ShutdownSignal-{pluginName}";
            shutdownSignalServer = RpcChannelFactory.CreateServerChannel(pipeName);
            shutdownSignalServer.ObjectRepository.RegisterSingleton(shutdownSignal);
            // ListenAsync is not awaited, so the method returns while the server keeps listening
            // until Dispose closes it.
            shutdownSignalServer.ListenAsync();

            log.InfoFormat("Shutdown signal RPC server registered: {0}", pipeName);
        }
    }
}
