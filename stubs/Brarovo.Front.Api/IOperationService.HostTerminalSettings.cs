// Stand-in for the Front plugin API: the operation service (terminal settings; other operations in other files).
using Brarovo.Front.Api.Data.Organization;

namespace Brarovo.Front.Api
{
    public partial interface IOperationService
    {
        IHostTerminalSettings GetHostTerminalSettings();
    }
}
