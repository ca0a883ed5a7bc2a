// Stand-in for the product's plug-in API notifications (Brarovo.CashServer.Services.Data.IApiNotifications): no plug-in
// is loaded here, so every notification goes nowhere and no handler refuses the payment screen.
using Brarovo.CashServer.Services.Data.Deliveries;
using Brarovo.CashServer.Services.Data.Orders;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Payment;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.SplashScreen;

namespace Brarovo.CashServer.Services.Data
{
    public sealed class ApiNotifications : IApiNotifications
    {
        public bool HasNavigatingToPaymentScreenHandlers => false;
        public void NotifyConnectionToMainTerminalChanged(bool isConnected) { }
        public void NotifyOnCloseCafeSessionScreenChanged(ICashRegister cashRegister) { }
        public void NotifyOnOpenCafeSessionScreenChanged(ICashRegister cashRegister) { }
        public void NotifyOnClosedOrderScreenChanged(ICommonOrderEntity order) { }
        public void NotifyOnOrderEditScreenChanged(ICommonOrderEntity order) { }
        public void NotifyOnDeliveryClientEditScreenChanged(IDeliveryOrderEntity order, ICustomerEntity customer) { }
        public void NotifyOnDeliveryOrderEditScreenChanged(IDeliveryOrderEntity order, ICustomerEntity customer) { }
        public void NotifyOnUnmodifiableDeliveryOrderScreenChanged(IDeliveryOrderEntity order, ICustomerEntity customer) { }
        public void NotifyOnReserveEditScreenChanged(IReserveEntity reserve, ICustomerEntity customer) { }
        public void NotifyOnAdditionalOperationsScreenChanged() { }
        public void NotifyOnClosedOrdersScreenChanged() { }
        public void NotifyOnDeliveriesScreenChanged() { }
        public void NotifyOnDocumentsScreenChanged() { }
        public void NotifyOnLockScreenChanged() { }
        public void NotifyOnOpenOrdersScreenChanged() { }
        public void NotifyOnOrdersByTablesScreenChanged() { }
        public void NotifyOnOrdersByWaiterScreenChanged() { }
        public void NotifyOnPreliminaryOrdersScreenChanged() { }
        public void NotifyOnReservesScreenChanged() { }
        public void NotifyOnSectionSchemaScreenChanged() { }
        public void NotifyOnTabsByWaiterScreenChanged() { }
        public void NotifyOnUnknownScreenChanged() { }
        public void NotifyOnOrderPayScreenChanged(IBaseOrderEntity order, PaymentSplitMode? paymentSplitMode) { }
        public bool TryTriggerNavigatingToPaymentScreenExtension(NavigatingToPaymentScreenNotification notification) => true;
    }
}
