// Stand-in for the product's model interfaces library (Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces):
// only the members the front-end calls, typed as its callers use them.
using System;

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Extensions
{
    public interface IReserveModel
    {
        bool IsNew { get; }
    }
    public interface IReservesSectionSchemaModel
    {
        DateTime Date { get; set; }
        DateTime MinDate { get; set; }
        void UpdateNearestReserves();
    }
}
