// Stand-in for the Front plugin API hosting contract: the service the Front publishes for plugin processes.
namespace Brarovo.Front.Api.Ipc
{
    public interface IPluginHostingService
    {
        /// <exception cref="ConnectionDeniedException">The Front refuses the plugin.</exception>
        ConnectionInfo Connect(int processId, int licenseModuleId, string pluginName, string pluginVersion, IShutdownSignal shutdownSignal);
    }
}
