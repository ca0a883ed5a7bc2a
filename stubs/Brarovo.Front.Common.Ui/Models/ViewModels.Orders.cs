// Stand-in for the product's models library (Brarovo.Front.Model).
using System;

namespace Brarovo.Front.Model.ViewModels.Orders
{
    public enum OrdersViewMode
    {
        AllTables,
        ByWaiter,
        Tables,
        Tabs,
    }
}
