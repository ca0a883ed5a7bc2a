/*
 * Opens a delivery whose order can still be edited, in an order editing view with a menu, a
 * dynamic region, a fast menu and product search. Entry runs the base checks and lock first, then
 * requests a discount-service license connection. Enter clears the dirty flags, creates the
 * delivery edit controller, builds the view and attaches the order, region, fast menu and search
 * controllers. It then marks the order as being edited and refreshes the discount cache, and the
 * tab the model is on decides which screen notification is sent.
 */
using System;
using Brarovo.Data;
using Brarovo.Framework.Common;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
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
    /// Состояние 'Редактирование доставки с открытым заказом' 
    /// </summary>
    internal sealed class DeliveryWithOpenedOrderEditState : DeliveryEditStateBase
    {
        protected override IDeliveryEditController DeliveryEditController { get; set; }

        public DeliveryWithOpenedOrderEditState(IDeliveryOrderEntity order, ICustomerEntity customer, bool fastClose, ILockedObjectsToken token, bool fastCancel,
            Front.Common.Ui.MvcFramework.ModelInterfaces.Orders.OrderCancelInfo orderCancelInfo = null, DeliveryEditMode? forceEditMode = null)
            : base(order, customer, fastClose, token, fastCancel, orderCancelInfo, forceEditMode: forceEditMode)
        {
        }

        protected override Boolean CheckDeliveryStatus(IDeliveryOrder order)
        {
            // Only NotConfirmed and Confirmed deliveries are accepted here. Any other status fails
            // the base entry and releases the lock.
            return order.Delivery.Status.In(DeliveryStatus.NotConfirmed, DeliveryStatus.Confirmed);
        }

        /// <summary>
        /// Подготовка и проверки перед входом в состояние.
        /// </summary>
        protected override Boolean BeforeEnterOverride(IScreenState oldState, bool navigatingBackward)
        {
            // Base checks and locking run first, so the license connection is requested only when
            // entry is otherwise allowed.
            if (!base.BeforeEnterOverride(oldState, navigatingBackward))
                return false;

            var checkConnection = ViewState.Services.BraratroCard51.CheckLicenseConnectionOrGetNew();
            // The call can return null, and only a non-null result is registered through
            // AddDisposable. Entry continues either way.
            if(checkConnection != null) AddDisposable(checkConnection);

            return true;
        }

        /// <summary>
        /// Войти в состояние.
        /// </summary>
        public override void Enter()
        {
            base.Enter();

            // Both the delivery and the order dirty flags are cleared on every Enter.
            Model.SetDirty(false); 
            Model.OrderIsDirty = false;

            var modelWithOrderInfo = AddDisposable(ViewState.ModelFactory.GetDeliveryWithOpenedOrderEdit(Model));

            DeliveryEditController = ViewState.ControllerFactory.GetDeliveryEdit(Model, LockedObjectsToken);
            DeliveryEditController.Init();
            var screenView = ViewState.ViewFactory.GetView<DeliveryOrderEditView>(modelWithOrderInfo);
            screenView.Init();
            View = screenView;

            // This controller gets the same lock token and InputEvents as the product search
            // controller attached below.
            var controller = ViewState.ControllerFactory.GetDeliveryOrderEdit(modelWithOrderInfo.Menu,
                Model, modelWithOrderInfo.ProductSearch, LockedObjectsToken, InputEvents);
            AddDisposable(controller);
            //Так как возможно что доставками обрабатывают не принтеры откликов и их контроллер не создается, регистрируем принудительно
            RegisterKeyboardController(controller);
            
            //DynamicRegion(Новинки)
            AddDisposable(ViewState.ControllerFactory.GetDynamicRegion(modelWithOrderInfo.Menu.DynamicRegion));

            //FastMenu
            AddDisposable(ViewState.ControllerFactory.GetFastMenu(modelWithOrderInfo.Menu.FastMenu));

            AddDisposable(DeliveryEditController);
            AddDisposable(ViewState.ControllerFactory.GetProductSearch(modelWithOrderInfo.ProductSearch, InputEvents));

            // The edited order also becomes the selected order in the shared all-orders model.
            ViewState.ModelFactory.AllOrders.SelectedOrderInfo = Model.OrderInfo;
            Model.Order.SetMode(OrderEditMode.Edit);
            
            // The discount cache is updated only when the discount service is available and the
            // model has a builder.
            if (ViewState.Services.BraratroCard51.IsAvailable && Model.Builder != null)
            {
                ViewState.Services.BraratroCard51DiscountsCaching.UpdateOrderSilent(Model.Order.Builder.ToBaseOrder());
            }
        }

        public override void NotifyScreenChanged()
        {
            // The Client tab sends the client-edit notification, and any other mode sends the
            // order-edit one.
            if (Model.CurrentEditMode == DeliveryEditMode.Client)
            {
                ViewState.Services.ApiExtensions.Notifications.NotifyOnDeliveryClientEditScreenChanged(Order, Customer);
            }
            else
            {
                ViewState.Services.ApiExtensions.Notifications.NotifyOnDeliveryOrderEditScreenChanged(Order, Customer);
            }
        }
    }
}
