// Stand-in for the Front plugin API: what the Front provides for integrating a plugin process.
namespace Brarovo.Front.Api
{
    public interface IPluginIntegrationService
    {
        /// <summary>The directory where the Front keeps plugin configuration files.</summary>
        string GetConfigsDirectoryPath();
    }
}
