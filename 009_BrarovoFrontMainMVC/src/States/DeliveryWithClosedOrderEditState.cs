/*
 * Opens a delivery whose order is already closed, in a closed-order view that may offer a return.
 * Enter clears the dirty flag, wraps the base model with closed-order info, and builds and
 * initializes the view. It then creates the delivery edit controller that the base AfterEnter uses
 * for fast close, and attaches a closed-order details controller under the same lock token.
 */
using Brarovo.Data;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Deliveries;
using Brarovo.Front.Controllers.Interfaces;
using Brarovo.Front.Views;
using Brarovo.CashServer.Services.Data;
using Brarovo.CashServer.Services.Data.Deliveries;
using Brarovo.CashServer.Services.Data.LockInfo;
using Brarovo.CashServer.Services.Extensions;

namespace Brarovo.Front.Main.MVC.States
{
    /// <summary>
    /// Состояние 'Редактирование доставки с закрытым заказом' 
    /// </summary>
    internal sealed class DeliveryWithClosedOrderEditState : DeliveryEditStateBase
    {
        protected override IDeliveryEditController DeliveryEditController { get; set; }
        public DeliveryWithClosedOrderEditState(IDeliveryOrderEntity order, ICustomerEntity customer, bool fastClose, ILockedObjectsToken token, DeliveryEditMode? forceEditMode = null)
            : base(order, customer, fastClose, token, forceEditMode: forceEditMode)
        {
        }

        protected override bool CheckDeliveryStatus(IDeliveryOrder order)
        {
            // Any status except New and InProcess is accepted here.
            return !order.Delivery.Status.In(DeliveryStatus.New, DeliveryStatus.InProcess);
        }

        /// <summary>
        /// Войти в состояние.
        /// </summary>
        public override void Enter()
        {
            base.Enter();

            Model.SetDirty(false);

            // A return is offered only when every cafe session is open and the cash register
            // supports storno.
            var allowReturn = ViewState.Services.CafeSessions.IsAllCafeSessionsOpen
                          && ViewState.Services.CashRegister.IsStornoSupported;

            var modelWithOrderInfo = AddDisposable(ViewState.ModelFactory.GetDeliveryWithClosedOrder(Model, allowReturn));
            var screenView = ViewState.ViewFactory.GetView<DeliveryClosedOrderView>(modelWithOrderInfo);
            screenView.Init();
            View = screenView;

            // This assignment has to happen in Enter because the base AfterEnter uses it. Init
            // runs before the controller is registered through AddDisposable.
            DeliveryEditController = ViewState.ControllerFactory.GetDeliveryEdit(Model, LockedObjectsToken);
            DeliveryEditController.Init();
            AddDisposable(DeliveryEditController);

            AddDisposable(ViewState.ControllerFactory.GetClosedOrderDetails(modelWithOrderInfo, LockedObjectsToken));
        }

        public override void NotifyScreenChanged()
        {
            ViewState.Services.ApiExtensions.Notifications.NotifyOnUnmodifiableDeliveryOrderScreenChanged(Order, Customer);
        }
    }
}
