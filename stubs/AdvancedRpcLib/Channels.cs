// Stand-in for AdvancedRpcLib: the client and server RPC channels, carried over .NET Remoting IPC.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;

namespace AdvancedRpcLib
{
    public interface IRpcObjectRepository
    {
        void RegisterSingleton(object singleton);
    }

    public interface IRpcServerChannel : IDisposable
    {
        IRpcObjectRepository ObjectRepository { get; }
        Task ListenAsync();
    }

    public interface IRpcClientChannel : IDisposable
    {
        /// <summary>Connects to the server channel; a zero timeout waits until the server is there.</summary>
        Task ConnectAsync(TimeSpan timeout);
        Task<T> GetServerObjectAsync<T>();
    }

    /// <summary>The objects a server channel serves; the client asks it for an object by type.</summary>
    internal sealed class RpcObjectRepository : MarshalByRefObject, IRpcObjectRepository
    {
        internal const string ObjectUri = "ObjectRepository";
        private readonly List<object> singletons = new List<object>();

        public override object InitializeLifetimeService() => null;

        public void RegisterSingleton(object singleton)
        {
            if (!(singleton is MarshalByRefObject))
                throw new ArgumentException("Served objects must be MarshalByRefObject over this transport.", nameof(singleton));
            lock (singletons)
                singletons.Add(singleton);
        }

        public object Resolve(Type type)
        {
            lock (singletons)
                return singletons.FirstOrDefault(type.IsInstanceOfType)
                       ?? throw new InvalidOperationException($"No object of type {type.FullName} is served here.");
        }
    }

    internal static class RpcPorts
    {
        public static string PortName(string channelName) => "AdvancedRpc." + channelName;

        public static IDictionary FormatterProperties() =>
            new Hashtable { ["includeVersions"] = false, ["strictBinding"] = false, ["typeFilterLevel"] = "Full" };
    }

    internal sealed class RpcServerChannel : IRpcServerChannel
    {
        private readonly string name;
        private readonly RpcObjectRepository repository = new RpcObjectRepository();
        private IChannel channel;

        public RpcServerChannel(string name)
        {
            this.name = name ?? throw new ArgumentNullException(nameof(name));
        }

        public IRpcObjectRepository ObjectRepository => repository;

        public Task ListenAsync()
        {
            var portName = RpcPorts.PortName(name);
            channel = new IpcChannel(new Hashtable { ["name"] = portName, ["portName"] = portName },
                new BinaryClientFormatterSinkProvider(RpcPorts.FormatterProperties(), null),
                new BinaryServerFormatterSinkProvider(RpcPorts.FormatterProperties(), null));
            ChannelServices.RegisterChannel(channel, false);
            RemotingServices.Marshal(repository, RpcObjectRepository.ObjectUri, typeof(RpcObjectRepository));
            return Task.CompletedTask;
        }

        public void Dispose()
        {
            RemotingServices.Disconnect(repository);
            if (channel != null)
                ChannelServices.UnregisterChannel(channel);
        }
    }

    internal sealed class RpcClientChannel : IRpcClientChannel
    {
        private static readonly TimeSpan RetryInterval = TimeSpan.FromMilliseconds(100);
        private readonly string name;
        private readonly ILogger logger;
        private readonly IChannel channel;
        private RpcObjectRepository repository;

        public RpcClientChannel(string name, ILoggerFactory loggerFactory)
        {
            this.name = name ?? throw new ArgumentNullException(nameof(name));
            logger = loggerFactory?.CreateLogger(nameof(AdvancedRpcLib));
            channel = new IpcClientChannel(new Hashtable { ["name"] = $"{RpcPorts.PortName(name)}.client-{Guid.NewGuid():N}" },
                new BinaryClientFormatterSinkProvider(RpcPorts.FormatterProperties(), null));
            ChannelServices.RegisterChannel(channel, false);
        }

        public Task ConnectAsync(TimeSpan timeout)
        {
            return Task.Run(() =>
            {
                var url = $"ipc://{RpcPorts.PortName(name)}/{RpcObjectRepository.ObjectUri}";
                var proxy = (RpcObjectRepository)RemotingServices.Connect(typeof(RpcObjectRepository), url);
                var deadline = DateTime.UtcNow + timeout;
                while (true)
                {
                    try
                    {
                        proxy.Resolve(typeof(object));
                        break;
                    }
                    catch (InvalidOperationException)
                    {
                        // The server answers: it only has nothing registered yet.
                        break;
                    }
                    catch (Exception) when (timeout == TimeSpan.Zero || DateTime.UtcNow < deadline)
                    {
                        Thread.Sleep(RetryInterval);
                    }
                }
                repository = proxy;
                logger?.LogInformation("Connected to RPC server {0}", name);
            });
        }

        public Task<T> GetServerObjectAsync<T>()
        {
            if (repository == null)
                throw new InvalidOperationException($"Not connected to RPC server {name}.");
            return Task.FromResult((T)repository.Resolve(typeof(T)));
        }

        public void Dispose()
        {
            ChannelServices.UnregisterChannel(channel);
        }
    }
}
