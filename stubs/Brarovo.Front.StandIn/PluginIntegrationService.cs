// Stand-in for the Front's plugin integration service: tells plugins where the Front keeps their configuration.
using System;
using Brarovo.Front.Api;

namespace Brarovo.Front.StandIn
{
    internal sealed class PluginIntegrationService : MarshalByRefObject, IPluginIntegrationService
    {
        private readonly string configsDirectory;

        public PluginIntegrationService(string configsDirectory)
        {
            this.configsDirectory = configsDirectory ?? throw new ArgumentNullException(nameof(configsDirectory));
        }

        public override object InitializeLifetimeService() => null;

        public string GetConfigsDirectoryPath() => configsDirectory;
    }
}
