using System;
using Brarovo.Front.Api.Ipc;

namespace Brarovo.Front.Api.Host
{
    /// <summary>
    /// Connection of the plugin process to the Front's plugin hosting service.
    /// </summary>
    internal interface IPluginTransport : IDisposable
    {
        T GetRemoteObjectProxy<T>(string url);

        /// <summary>Lets the Front reach the plugin's shutdown signal, where the transport needs a server for it.</summary>
        void RegisterShutdownSignalServer(string pluginName, IShutdownSignal shutdownSignal);
    }
}
