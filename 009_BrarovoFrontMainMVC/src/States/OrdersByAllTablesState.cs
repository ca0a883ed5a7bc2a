/*
 * Shows the hall orders grouped by table. Entry permissions, controller setup and the exit mode
 * reset all come from OrdersViewStateBase, which builds an OrdersByAllTablesView; only the
 * notification is specific to this class.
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
    /// Экран с заказами зала с группировкой по столам
    /// </summary>
    internal sealed class OrdersByAllTablesState : OrdersViewStateBase<OrdersByAllTablesView>, IPbxAllowedScreenState, ITapiAllowedScreenState
    {
        /// <summary>
        /// Sends the by-tables notification; OrdersByWaiterState sends the by-waiter one instead.
        /// </summary>
        public override void NotifyScreenChanged()
        {
            ViewState.Services.ApiExtensions.Notifications.NotifyOnOrdersByTablesScreenChanged();
        }
    }
}
