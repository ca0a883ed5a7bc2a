using System;

namespace Brarovo.Front.Api.Host.V9Preview7
{
    /// <summary> A service provider that supplies the IPC operation service in addition to the inner provider. </summary>
    public sealed class IpcServiceProvider : IServiceProvider
    {
        /// <summary>
        /// All requests other than the IPC operation service are passed through to this provider.
        /// </summary>
        private readonly IServiceProvider innerProvider;
        private readonly IOperationService ipcOperationService;

        public IpcServiceProvider(IServiceProvider innerProvider, IOperationService ipcOperationService)
        {
            this.innerProvider = innerProvider ?? throw new ArgumentNullException("innerProvider");
            this.ipcOperationService = ipcOperationService ?? throw new ArgumentNullException("ipcOperationService");
        }

        public object GetService(Type serviceType)
        {
            // An IOperationService request is always answered with the IPC instance, even if the
            // inner provider also supplies one.
            if (serviceType == typeof(IOperationService)) return ipcOperationService;
            return innerProvider.GetService(serviceType);
        }
    }
}
