// Stand-in for the Front's plugin service provider: hands connected plugins the Front's API services.
using System;
using System.Collections.Generic;
using System.Globalization;
using Brarovo.Front.Api;

namespace Brarovo.Front.StandIn
{
    internal sealed class FrontServiceProvider : MarshalByRefObject, IServiceProvider
    {
        private readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

        public FrontServiceProvider(CultureInfo culture, string configsDirectory)
        {
            var operations = new OperationService(culture);
            services[typeof(IOperationService)] = operations;
            services[typeof(INotificationService)] = operations.Notifications;
            services[typeof(IPluginIntegrationService)] = new PluginIntegrationService(configsDirectory);
        }

        public override object InitializeLifetimeService() => null;

        public object GetService(Type serviceType)
        {
            return services.TryGetValue(serviceType, out var service) ? service : null;
        }
    }
}
