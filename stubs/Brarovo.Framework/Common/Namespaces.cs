// Stand-in for the product's shared framework library (Brarovo.Framework.*, Brarovo.Common.*): namespaces the front-end imports but takes no type from.

namespace Brarovo.Common.Ui.Logic
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Common.Ui.MvcFramework
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Common.Ui.Mvvm
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Common.Ui.ViewStateForwarding
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Framework
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Framework.Attributes.Audit
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Framework.Audit
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Framework.Common.CashDevices
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Framework.Common.Core
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Framework.Common.Execution
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Framework.Common.Extensions
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Framework.Common.Objects.Data
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Framework.Config
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Framework.Configuration
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Framework.IoC
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Framework.MvcFramework
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Framework.Serialization
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Framework.Services
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Framework.TypedMessages.Exceptions
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Framework.Xml
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Interfaces.Log.UserActions
{
    internal static class NamespaceMarker { }
}
