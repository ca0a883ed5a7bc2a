/*
 * Popup state listing all orders of one waiter. Enter builds a model from the stored waiter and
 * attaches a controller bound to that model and the popup. It registers both with AddDisposable
 * and returns the view.
 */
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;


namespace Brarovo.Front.Main.MVC.States
{
    /// <summary>
    /// Состояние отображения экрана заказов вейтера
    /// </summary>
    internal sealed class AllWaiterOrdersState : PopupState
    {
        public AllWaiterOrdersState(IWaiterModel waiter)
        {
            this.waiter = waiter;
        }

        public override View Enter(IPopup popup)
        {
            var model = AddDisposable(ViewState.ModelFactory.GetAllWaiterOrders(this.waiter));
            AddDisposable(ViewState.ControllerFactory.GetAllWaiterOrders(model, popup));
            return ViewState.GetView<AllWaiterOrdersView>(model);
        }

        /// <summary>
        /// The waiter is not null-checked here; it is passed straight to the model factory.
        /// </summary>
        private readonly IWaiterModel waiter;
    }
}
