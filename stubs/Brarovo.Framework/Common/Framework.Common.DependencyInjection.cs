// Stand-in for the product's shared framework library (Brarovo.Framework.*): namespace Brarovo.Framework.Common.DependencyInjection,
// the process-wide service container that the host fills after it is built.
using System;

namespace Brarovo.Framework.Common.DependencyInjection
{
    public static class RuntimeProxyContainer
    {
        public static IServiceProvider Services { get; set; }
    }

    public static class DiHelper
    {
        public static DiContainer Container { get; } = new DiContainer();
    }

    /// <summary>Resolves from the services the host handed to <see cref="RuntimeProxyContainer"/>.</summary>
    public sealed class DiContainer
    {
        public T Resolve<T>()
        {
            var services = RuntimeProxyContainer.Services ?? throw new InvalidOperationException("The host's services are not set yet.");
            return (T)(services.GetService(typeof(T)) ?? throw new InvalidOperationException($"No service of type {typeof(T)} is registered."));
        }
    }
}
