// Stand-in for the product's telemetry library (Brarovo.Telemetry): namespaces the front-end imports but takes no type from.

namespace Brarovo.Telemetry.Configuration
{
    internal static class NamespaceMarker { }
}
