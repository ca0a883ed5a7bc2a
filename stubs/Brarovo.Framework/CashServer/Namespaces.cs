// Stand-in for the product's cash-server client libraries (Brarovo.CashServer.*): namespaces the front-end imports but takes no type from.

namespace Brarovo.CashServer.Configs
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.CashServer.Data.Interfaces.Services.Config
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.CashServer.Extensions
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.CashServer.Helpers
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.CashServer.Messages
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.CashServer.Reports
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.CashServer.Services.Cards
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.CashServer.Services.CommodityMark
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.CashServer.Services.Configs
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.CashServer.Services.Data.AgentTasks
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.CashServer.Services.Data.DataTypes
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.CashServer.Services.Data.Device
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.CashServer.Services.Data.OrderItems
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.CashServer.Services.Data.ReportSettings.Interfaces
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.CashServer.Services.Discounts
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.CashServer.Services.Entities
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.CashServer.Services.EntityBuilders.Deliveries
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.CashServer.Services.FiscalDocumensts
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.CashServer.Services.Telemetry
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.CashServer.Services.VatInvoice
{
    internal static class NamespaceMarker { }
}

namespace Brarovo.CashServer.SqlServerCompact.Services
{
    internal static class NamespaceMarker { }
}
