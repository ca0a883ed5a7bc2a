// Stand-in for the product's models library: namespaces the front-end imports but takes no type from.

namespace Brarovo.Front.Model.Entities
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Front.Model.General
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Front.Model.Hardware
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Front.Model.Ui.Common.Interfaces
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Front.Model.ViewModels.Attendances
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Front.Model.ViewModels.MovingRegisterator
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Front.Model.ViewModels.Orders
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Front.Model.ViewModels.ReservePresetting
{
    internal static class NamespaceMarker { }
}
