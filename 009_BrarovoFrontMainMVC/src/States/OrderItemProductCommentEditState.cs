/*
 * Shows a popup for editing an order item's comment. Enter creates the controller for the supplied
 * model and the popup, and initialises the view. ConvertResult turns the popup result into the
 * returned comment.
 */
using System;
using Brarovo.Framework.Data;
using Brarovo.Front.Common.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
    /// <summary>
    /// Экран редактирования комментария позиции заказа
    /// </summary>
    internal sealed class OrderItemProductCommentEditState : PopupState<string>
    {
        /// <summary>
        /// Supplied by the caller and not registered with AddDisposable here; only the controller
        /// is.
        /// </summary>
        private readonly IOrderItemProductCommentEditModel model;

        public OrderItemProductCommentEditState(IOrderItemProductCommentEditModel model)
        {
            if (model == null)
            {
                throw new ArgumentNullException(nameof(model));
            }

            this.model = model;
        }

        public override View Enter(IPopup popup)
        {
            AddDisposable(ViewState.ControllerFactory.GetOrderItemProductCommentEdit(model, popup));

            var modelView = ViewState.GetView<OrderItemProductCommentEditView>(model);
            // Init is called before the view is handed back to the popup.
            modelView.Init();

            return modelView;
        }

        protected override string ConvertResult(object result)
        {
            var comment = result as string;
            // A result that is not a string gives null. A string is trimmed, so "  no onion "
            // returns "no onion" and a string of only spaces returns "".
            return comment == null ? null : comment.Trim();
        }
    }
}
