/*
 * Implements the plugin transport with .NET Remoting over an IPC channel. The constructor
 * registers a channel whose port name includes the current process id, proxies are obtained by
 * connecting to a URL, and Dispose unregisters the channel. Shutdown signal registration has no
 * effect with this transport.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Security.Principal;
using Brarovo.Front.Api.Host.Logging;
using Brarovo.Front.Api.Ipc;

namespace Brarovo.Front.Api.Host
{
    internal sealed partial class RemotingTransport : IPluginTransport
    {
        private readonly System.Runtime.Remoting.Channels.IChannel ipcChannel;

        public RemotingTransport(SerializableLog log)
        {
            this.log = log ?? throw new ArgumentNullException(nameof(log));

            ipcChannel = CreateAndRegisterRemotingChannel();
        }

        public void Dispose()
        {
            log.InfoFormat("Unregistering ipc channel...");
            ChannelServices.UnregisterChannel(ipcChannel);
        }

        public T GetRemoteObjectProxy<T>(string url)
        {
            // Connect builds a proxy without contacting the server, so an unreachable URL only
            // fails on the first call made through the proxy.
            return (T)RemotingServices.Connect(typeof(T), url);
        }

        public void RegisterShutdownSignalServer(string pluginName, IShutdownSignal shutdownSignal)
        {
            // shutdown signaling via remoting is not supported
            // use AdvancedRpcTransport instead if you need to support out-of-process shutdown signaling
        }

        // REST-1698 Sets port timeout to 5 seconds
        static readonly TimeSpan IpcPortConnectionTimeout = TimeSpan.FromSeconds(5.0);

        private static System.Runtime.Remoting.Channels.IChannel CreateAndRegisterRemotingChannel()
        {
            // Adding the process id gives each host process its own port name, which matters
            // because exclusive address use is requested below.
            var portName = $"Brarovo.Front.Api.Host-{Process.GetCurrentProcess().Id}";

            // Only the Windows account running this process is authorized to connect to the
            // channel.
            IdentityReference authorizedGroup = new NTAccount(WindowsIdentity.GetCurrent().Name);

            IDictionary channelAttr = new Hashtable();
            channelAttr["name"] = portName;
            channelAttr["portName"] = portName;
            // Identification lets the server learn the caller's identity without being able to
            // impersonate it.
            channelAttr["tokenImpersonationLevel"] = TokenImpersonationLevel.Identification;
            channelAttr["includeVersions"] = false;
            channelAttr["strictBinding"] = false;
            channelAttr["secure"] = true;
            channelAttr["authorizedGroup"] = authorizedGroup.Value;
            channelAttr["typeFilterLevel"] = "Full";
            channelAttr["exclusiveAddressUse"] = true;

            // REST-1698 Sets port timeout to 5 seconds
            channelAttr["connectionTimeout"] = (int)IpcPortConnectionTimeout.TotalMilliseconds;

            // The formatter providers get only their own properties: Mono refuses the channel's ones.
            IDictionary formatterAttr = new Hashtable();
            formatterAttr["includeVersions"] = false;
            formatterAttr["strictBinding"] = false;
            formatterAttr["typeFilterLevel"] = "Full";

            // The client provider serves outgoing calls and the server provider incoming ones, and
            // both use the same formatter settings.
            var binaryClientProviderTemplate = new BinaryClientFormatterSinkProvider(formatterAttr, null);
            var binaryServerProviderTemplate = new BinaryServerFormatterSinkProvider(formatterAttr, null);
            // The second argument asks for a secured registration only on Windows NT platforms.
            var ipcChannel = new IpcChannel(channelAttr, binaryClientProviderTemplate, binaryServerProviderTemplate);

            // Mono's IPC channel is not securable and refuses registration with security demanded.
            ChannelServices.RegisterChannel(ipcChannel, Environment.OSVersion.Platform == PlatformID.Win32NT);  

            return ipcChannel;
        }
    }
}
