// Stand-in for the product's data entities library (Brarovo.Data*): namespaces the front-end imports but takes no type from.

namespace Brarovo.Data.Extensions
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Data.Model
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Data.NomenclatureModifiers
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.Data.Properties
{
    internal static class NamespaceMarker { }
}
