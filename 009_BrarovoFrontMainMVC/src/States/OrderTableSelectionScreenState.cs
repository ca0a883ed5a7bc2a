/*
 * Shows a numeric popup for entering a table number for an order. The view is bound to a number
 * input model, the controller receives the popup and the order, and ConvertResult returns the
 * chosen tables as a TableModelsList.
 */
using System;
using Brarovo.Front.Common.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.ValueInput;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
    /// <summary>
    /// Экран ввода номера стола
    /// </summary>
    internal sealed class OrderTableSelectionScreenState : PopupState<TableModelsList>
    {
        private readonly IOrderModel order;

        public OrderTableSelectionScreenState(IOrderModel order)
        {
            if (order == null)
            {
                throw new ArgumentNullException(nameof(order));
            }

            this.order = order;
        }

        public override View Enter(IPopup popup)
        {
            // The number input is created in table-number mode with 9999M as its second argument
            // and registered for disposal. It is the model the numpad view shows.
            var numberInput = AddDisposable(ViewState.ModelFactory.GetNumberValueInput(NumberValueInputModelMode.TableNumberInput, 9999M));
            // The controller is given the popup and the order, not the number input model created
            // above.
            AddDisposable(ViewState.ControllerFactory.GetOrderTableSelection(popup, order));

            return ViewState.GetView<TableNumberNumpadView>(numberInput);
        }

        protected override TableModelsList ConvertResult(object result)
        {
            // Any result that is not a TableModelsList, including null, gives null.
            return result as TableModelsList;
        }
    }
}
