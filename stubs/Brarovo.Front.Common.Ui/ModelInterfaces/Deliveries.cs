// Stand-in for the product's model interfaces library (Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces):
// only the members the front-end calls, typed as its callers use them.
using Brarovo.CashServer.Services.Data.Deliveries;
using Brarovo.CashServer.Services.EntityBuilders.Orders;
using System;

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Deliveries
{
    public interface ICourier
    {
        bool IsExternalCourier { get; }
    }
    public interface IDeliveryModel : IDisposable
    {
        IBaseOrderBuilder Builder { get; }
        bool CanViewOrderData { get; }
        DeliveryEditMode CurrentEditMode { get; set; }
        bool DeliveryDateWasSetByUser { get; set; }
        bool IsNew { get; set; }
        IOrderModel Order { get; }
        IOpenedOrderInfoModel OrderInfo { get; }
        bool OrderIsDirty { get; set; }
        void SetDirty(bool arg1);
    }
    public interface IDeliveryOrderTypeChooserModel : IDisposable { }
    public interface IDeliveryZoneAddressBindingModel { }
    public interface IWaitingForCourierDeliveriesListModel
    {
        string WaitingForCourierDeliveriesFilterSearchString { get; set; }
    }
    public class ProblemDeliveriesFilterInfo { }
}
