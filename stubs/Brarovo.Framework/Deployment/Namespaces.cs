// Stand-in for the product's deployment library (Brarovo.Deployment): namespaces the front-end imports but takes no type from.

namespace Brarovo.Deployment.Configuration
{
    internal static class NamespaceMarker { }
}
