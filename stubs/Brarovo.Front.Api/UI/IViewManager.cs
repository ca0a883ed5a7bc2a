// Stand-in for the Front plugin API: the Front's dialogs that a notification handler may show (none is shown by the stand-in Front).
namespace Brarovo.Front.Api.UI
{
    public interface IViewManager
    {
    }
}
