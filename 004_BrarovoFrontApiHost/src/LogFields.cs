/*
 * Declares the log field of several partial host classes in one file. Each field is a
 * SerializableLog, so writes from every one of these classes reach the host's Log.
 */
using Brarovo.Front.Api.Host.Logging;

namespace Brarovo.Front.Api.Host
{
    internal sealed partial class PluginDomain
    {
        private readonly SerializableLog log;
    }

    internal sealed partial class PluginRunner
    {
        private readonly SerializableLog log;

        private sealed partial class TraceLogProxyListner
        {
            private readonly SerializableLog log;
        }
    }

    internal sealed partial class RemotingTransport
    {
        private readonly SerializableLog log;
    }

    internal sealed partial class AdvancedRpcTransport
    {
        private readonly SerializableLog log;
    }
}
