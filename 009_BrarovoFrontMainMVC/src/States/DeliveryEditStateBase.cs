/*
 * Provides the shared entry logic for the delivery editing screens, plus two small delivery
 * dialogs. Before entering, the base state checks permissions, reloads the order and customer, and
 * locks every split order of the delivery. It then lets the derived state veto by delivery status,
 * and only after that builds the delivery model and picks its starting tab. Derived states create
 * the view and DeliveryEditController in Enter, and AfterEnter then runs a one-off fast close or
 * fast cancel through that controller.
 */
using System;
using System.Linq;
using Brarovo.Data;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Deliveries;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Orders;
using Brarovo.Front.Controllers.Interfaces;
using Brarovo.Front.Views;
using Brarovo.CashServer.Services.Data;
using Brarovo.CashServer.Services.Data.Deliveries;
using Brarovo.CashServer.Services.Data.LockInfo;
using Brarovo.CashServer.Services.Extensions;

namespace Brarovo.Front.Main.MVC.States
{
    #region DeliveryEditStateBase

    internal abstract class DeliveryEditStateBase : DeliveryStateBase
    {
        protected IDeliveryOrderEntity Order;
        protected ICustomerEntity Customer;

        bool fastClose;
        private bool fastCancel;        
        protected IDeliveryModel Model { get; private set; }       
            
        readonly DeliveryEditMode? forceEditMode;
        private readonly OrderCancelInfo orderCancelInfo;

        /// <summary>
        /// A fastCancel of true requires orderCancelInfo because AfterEnter passes it to the fast
        /// cancel call. Customer may be null.
        /// </summary>
        protected DeliveryEditStateBase(IDeliveryOrderEntity order, ICustomerEntity customer, bool fastClose, ILockedObjectsToken token, bool fastCancel = false, OrderCancelInfo orderCancelInfo = null, DeliveryEditMode? forceEditMode = null)
            : base(token)
        {
            if (order == null) throw new ArgumentNullException("order");
            if (token == null) throw new ArgumentNullException("token");
            if (fastCancel && orderCancelInfo == null) throw new ArgumentException("orderCancelInfo must be not null.");

            Order = order;
            Customer = customer;
            this.fastClose = fastClose;
            this.fastCancel = fastCancel;
            this.orderCancelInfo = orderCancelInfo;
            this.forceEditMode = forceEditMode;
        }

        protected abstract IDeliveryEditController DeliveryEditController { get; set; }

        /// <summary>
        /// Derived states accept or reject the delivery by its status. A rejection releases the
        /// lock that was just taken.
        /// </summary>
        protected abstract Boolean CheckDeliveryStatus(IDeliveryOrder order);

        /// <summary>
        /// Подготовка и проверки перед входом в состояние.
        /// </summary>
        protected override Boolean BeforeEnterOverride(IScreenState oldState, bool navigatingBackward)
        {
            // Проверить, что у пользователя достаточно прав для выполнения операций над заказом доставки
            if (!ViewState.ModelFactory.ActiveSession.CurrentUser.AllowedAny(Permission.CAN_EDIT_DELIVERY,
                Permission.CAN_APPROVE_DELIVERY,
                Permission.CAN_CLOSE_DELIVERY,
                Permission.DELIVERY_CANCEL_DELIVERY_ORDER,
                Permission.CAN_SET_ACTUAL_DELIVERY_TIME,
                Permission.CAN_ASSIGN_COURIERS))
            {
                return false;
            }

            // Fast close is refused only for a user who has CAN_APPROVE_DELIVERY yet fails
            // CanCurrentUserCloseDelivery. A user without that permission, or a null user, passes
            // this check.
            if (fastClose)
            {
                var user = ViewState.ModelFactory.ActiveSession.CurrentUser;
                if (user != null && user.Allowed(Permission.CAN_APPROVE_DELIVERY)
                    && (!ViewState.ControllerFactory.GetDeliveryOperations().CanCurrentUserCloseDelivery()))
                {
                    return false;
                }
            }

            //Для доставок получим элементы через сервис.
            var order = ViewState.Services.FrontEntities.TryGet<IDeliveryOrderEntity>(Order.Id);
            // The service copy replaces the passed order when it is found. Otherwise the local
            // order stays null, which later marks the model as new.
            Order = order ?? Order;

            var orderCustomerId = Order.Delivery.CustomerId ?? Customer?.Id;

            // With a customer id, the stored customer is loaded, falling back to the passed one if
            // it is not found. With no id from either source, Customer becomes null.
            Customer = orderCustomerId != null ? ViewState.Services.CommonEntities.TryGet<ICustomerEntity>(orderCustomerId.Value) ?? Customer : null;

            var orders = ViewState.Services.Deliveries.GetSplitDeliveryOrders(Order).ToList();
            // All split orders are locked together. When navigating backward, the lock call does
            // not wait for the objects to become free.
            var result = ViewState.Services.Locks.GetLock(
                LockedObjectsToken,
                waitUntilLocked: !navigatingBackward,
                entitiesToLock: orders);

            // Если заблокировать объекты не удалось, вернуться на 'Экран доставок'
            if (!result.IsSuccessLock)
            {
                return false;
            }

            if (!CheckDeliveryStatus(Order))
            {
                // The lock is disposed here because it is handed to AddLockHolder only after every
                // check has passed.
                result.Dispose();
                return false;
            }

            AddLockHolder(result);

            // Model must be set before the edit mode is computed, since CalculateCurrentEditMode
            // reads Model.CanViewOrderData.
            Model = AddDisposable(ViewState.ModelFactory.CreateDelivery(Order, Customer));

            Model.CurrentEditMode = CalculateCurrentEditMode(oldState);
            Model.IsNew = (order == null);
            // Existing deliveries always count as having a user-set date. New ones count only when
            // CreateDeliveryWithKitchenWorkload is on.
            Model.DeliveryDateWasSetByUser = !Model.IsNew || ViewState.Services.Config.DeliverySettings.CreateDeliveryWithKitchenWorkload;

            return true;
        }

        /// <summary>
        /// A forced mode wins first. Next, arriving from WaitingToCourierDeliveriesScreenView or
        /// lacking order-data rights gives Client. Otherwise the configured initial mode is used.
        /// For example, with no forced mode and that courier view as the old view, the result is
        /// Client even for a user who can view order data.
        /// </summary>
        private DeliveryEditMode CalculateCurrentEditMode(IScreenState oldState)
        {
            if (forceEditMode.HasValue)
                return forceEditMode.Value;

            if (oldState.View is WaitingToCourierDeliveriesScreenView)//При назначении курьера только в клиент меняем вкладку
                return DeliveryEditMode.Client;

            if (!Model.CanViewOrderData)
                return DeliveryEditMode.Client;

            return ViewState.Services.Config.NewDeliveryInitialEditMode;
        }

        /// <summary>
        /// The base call disables going back first. Each fast flag is cleared before its action
        /// runs, so a later AfterEnter does not repeat it, and both actions run if both flags are
        /// set. DeliveryEditController must already have been assigned by the derived Enter.
        /// </summary>
        public override void AfterEnter()
        {
            base.AfterEnter();

            if (fastClose)
            {
                fastClose = false;
                DeliveryEditController.DeliveryCloseFast();
            }

            if (fastCancel)
            {
                fastCancel = false;
                DeliveryEditController.FastCancelDeliveryWithOpenedOrder(orderCancelInfo);
            }
        }
    }

    #endregion

    #region Dialogs
    /// <summary>
    /// Lets the user pick order types from the available ones, starting from the preselected set.
    /// On OK the chooser model itself is returned for the caller to read; otherwise the result is
    /// null.
    /// </summary>
    sealed class DeliveryOrderTypeChooserEditState : PopupState<IDeliveryOrderTypeChooserModel>
    {
        private Brarovo.CashServer.Services.Data.IOrderType[] availableOrderTypes;
        private Brarovo.CashServer.Services.Data.IOrderType[] preSelectedOrderTypes;
        private IDeliveryOrderTypeChooserModel model;
        public DeliveryOrderTypeChooserEditState(Brarovo.CashServer.Services.Data.IOrderType[] availableOrderTypes, Brarovo.CashServer.Services.Data.IOrderType[] preSelectedOrderTypes)
        {
            this.availableOrderTypes = availableOrderTypes;
            this.preSelectedOrderTypes = preSelectedOrderTypes;
        }

        public override View Enter(Brarovo.Front.Controllers.Core.Interfaces.IPopup popup)
        {
            this.model = AddDisposable(ViewState.ModelFactory.GetDeliveryOrderTypeChooser(this.availableOrderTypes, this.preSelectedOrderTypes));
            AddDisposable(ViewState.ControllerFactory.GetDeliveryOrderTypeChooser(this.model));

            return ViewState.GetView<Brarovo.Front.Views.DeliveryOrderTypeChooserView>(this.model);
        }

        protected override IDeliveryOrderTypeChooserModel ConvertResult(Object result)
        {
            if (!IsDialogResultOk(result))
                return null;

            return this.model;
        }
    }

    /// <summary>
    /// Edits the problem flag and the two problem comments. On OK the edit model is returned,
    /// otherwise null, and Enter attaches no controller.
    /// </summary>
    sealed class DeliveryProblemDataEditState : PopupState<IDeliveryProblemDataEditModel>
    {
        private bool hasProblem;
        private string problemComment;
        private string rideStatusProblemComment;
        private IDeliveryProblemDataEditModel model;

        public DeliveryProblemDataEditState(bool hasProblem, string problemComment, string rideStatusProblemComment)
        {
            this.hasProblem = hasProblem;
            this.problemComment = problemComment;
            this.rideStatusProblemComment = rideStatusProblemComment;
        }

        public override View Enter(Brarovo.Front.Controllers.Core.Interfaces.IPopup popup)
        {
            this.model = AddDisposable(ViewState.ModelFactory.GetDeliveryProblemDataEdit(hasProblem, problemComment, rideStatusProblemComment));
            return ViewState.GetView<Brarovo.Front.Views.DeliveryProblemDataEditView>(this.model);
        }

        protected override IDeliveryProblemDataEditModel ConvertResult(Object result)
        {
            if (!IsDialogResultOk(result))
                return null;

            return this.model;
        }
    }
    #endregion
}
