// Stand-in for the Front plugin API IPC helpers: registers the .NET Remoting IPC channel of a plugin process or of the Front.
using System;
using System.Collections;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;

namespace Brarovo.Front.Api.Ipc
{
    public static class RemotingHelper
    {
        /// <summary>
        /// Registers a client and server IPC channel on <paramref name="portName"/> whose formatters accept every type,
        /// so that the other side can call back into objects passed by reference.
        /// </summary>
        public static IChannel CreateAndRegisterIpcChannel(string portName, bool ensureSecurity)
        {
            var channelProperties = new Hashtable { ["name"] = portName, ["portName"] = portName };
            var formatterProperties = new Hashtable { ["includeVersions"] = false, ["strictBinding"] = false, ["typeFilterLevel"] = "Full" };
            var channel = new IpcChannel(channelProperties,
                new BinaryClientFormatterSinkProvider(formatterProperties, null),
                new BinaryServerFormatterSinkProvider(formatterProperties, null));
            // Mono's IPC channel is not securable and refuses registration with security demanded.
            ChannelServices.RegisterChannel(channel, ensureSecurity && Environment.OSVersion.Platform == PlatformID.Win32NT);
            return channel;
        }
    }
}
