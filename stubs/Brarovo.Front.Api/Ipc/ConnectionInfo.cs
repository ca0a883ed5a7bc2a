// Stand-in for the Front plugin API hosting contract: what the Front answers to a connected plugin.
using System;

namespace Brarovo.Front.Api.Ipc
{
    [Serializable]
    public sealed class ConnectionInfo
    {
        // Typed object on purpose: Mono crashes calling a remoting proxy deserialized into an interface-typed field.
        private readonly object serviceProvider;

        public ConnectionInfo(int serviceProcessId, IServiceProvider serviceProvider)
        {
            ServiceProcessId = serviceProcessId;
            this.serviceProvider = serviceProvider ?? throw new ArgumentNullException(nameof(serviceProvider));
        }

        public int ServiceProcessId { get; }

        public IServiceProvider ServiceProvider => (IServiceProvider)serviceProvider;
    }
}
