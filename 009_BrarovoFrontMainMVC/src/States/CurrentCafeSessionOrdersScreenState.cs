/*
 * Screen state listing the open orders of the current cafe session. Entering is always allowed
 * because BeforeEnterOverride returns true unconditionally. Enter creates the controller and model
 * through parameterless factory calls, registers both through AddDisposable, and sets View to the
 * screen view on that model.
 */
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.CurrentCafeSessionOrders;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
    /// <summary>
    /// Состояние экрана открытые заказы текущей кафе смены для <see cref="CurrentCafeSessionOrdersScreenView"/>
    /// и <see cref="Brarovo.Front.Controllers.Interfaces.ICurrentCafeSessionOrdersController"/>
    /// </summary>
    internal sealed class CurrentCafeSessionOrdersScreenState : ScreenState
    {
        protected override bool BeforeEnterOverride(IScreenState oldState, bool navigatingBackward)
        {
            return true;
        }
        
        public override void Enter()
        {
            AddDisposable(ViewState.ControllerFactory.GetCurrentCafeSessionOrders());
            View = ViewState.ViewFactory.GetView<CurrentCafeSessionOrdersScreenView>(
                AddDisposable(ViewState.ModelFactory.GetCurrentCafeSessionOrders()));
        }
    }
}
