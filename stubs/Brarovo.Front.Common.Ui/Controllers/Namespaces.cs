// Stand-in for the product's controllers library: namespaces the front-end imports but takes no type from.

namespace Brarovo.Front.Controllers.CafeSession
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Front.Controllers.Core.Api
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Front.Controllers.Core.Controllers.Models
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Front.Controllers.Core.Extensions
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Front.Controllers.Extensions
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Front.Controllers.Interfaces.Settings
{
    /// <summary>The controller of one step of a settings wizard.</summary>
    public interface IStepController : System.IDisposable
    {
        void OnEnterStep();
        void OnLeaveStep();
    }
}
