// Stand-in for the product's model interfaces library (Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces):
// only the members the front-end calls, typed as its callers use them.
using Brarovo.CashServer.Services.Data;
using System;
using System.Collections.Generic;

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Extensions
{
    public interface IReserveModel : IDisposable
    {
        IReserveEntity BaseReserve { get; }
        ICustomerModel Customer { get; }
        bool IsNew { get; }
        string Status { get; }
        IReadOnlyCollection<ITableModel> Tables { get; }
    }
    public interface IReservesSectionSchemaModel
    {
        DateTime Date { get; set; }
        DateTime MinDate { get; set; }
        void UpdateNearestReserves();
    }
}
