// Stand-in for the Front plugin API hosting contract: the signal the Front calls to shut a plugin down.
namespace Brarovo.Front.Api.Ipc
{
    public interface IShutdownSignal
    {
        void Shutdown();
    }
}
