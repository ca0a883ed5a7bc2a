/*
 * Shows the hall orders grouped by waiter. Everything except the notification comes from
 * OrdersViewStateBase, which builds an OrdersByWaiterView over the shared AllWaiters model.
 */
using Brarovo.Front.Common.MvcFramework;
using Brarovo.Front.Controllers.Core;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Controllers.Interfaces;
using Brarovo.Front.Controllers.Interfaces.VoIP;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
    /// <summary>
    /// Экран с заказами зала с группировкой по официантам
    /// </summary>
    internal sealed class OrdersByWaiterState : OrdersViewStateBase<OrdersByWaiterView>, IPbxAllowedScreenState, ITapiAllowedScreenState
    {
        /// <summary>
        /// Sends the by-waiter notification; OrdersByAllTablesState sends the by-tables one
        /// instead.
        /// </summary>
        public override void NotifyScreenChanged()
        {
            ViewState.Services.ApiExtensions.Notifications.NotifyOnOrdersByWaiterScreenChanged();
        }
    }
}
