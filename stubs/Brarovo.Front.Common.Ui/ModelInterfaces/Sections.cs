// Stand-in for the product's model interfaces library (Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces):
// only the members the front-end calls, typed as its callers use them.
using Brarovo.CashServer.Services.Data;

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Sections
{
    public interface ISectionModel
    {
        IRestaurantSection RestaurantSection { get; }
    }
    public interface ISectionSchemaModel
    {
        void UpdateNearestReserves();
    }
}
