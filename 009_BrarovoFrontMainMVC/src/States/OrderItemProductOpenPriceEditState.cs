/*
 * Shows a popup for setting the price of an open-priced order item, together with a comment. The
 * constructor only stores its arguments. Enter builds the edit model from them, creates the
 * controller for that model and the popup, and returns the initialised view. ConvertResult returns
 * the chosen price and comment as a pair, or null.
 */
using System;
using Brarovo.Framework.Common;
using Brarovo.Framework.Data;
using Brarovo.Front.Common.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
    /// <summary>
    /// Экран выбора/модификации цены открытого продукта.
    /// </summary>
    internal sealed class OrderItemProductOpenPriceEditState : PopupState<Pair<decimal, string>?>
    {
        /// <summary>
        /// The only argument checked for null. The comment and the pricing time may be null.
        /// </summary>
        private readonly IOrderItemProductModel product;
        private readonly string comment;
        private readonly bool isReadOnlyComment;
        private readonly bool isForPurchase;
        /// <summary>
        /// Passed unchanged to the model factory in Enter, and it may be null.
        /// </summary>
        private readonly DateTime? orderPricingTime;

        /// <param name="product">Позиция заказа, для которой меняем цену.</param>
        /// <param name="comment">Комментарий.</param>
        /// <param name="isReadOnlyComment">Флаг readonly комментария.</param>
        /// <param name="isForPurchase">Экран вызван для покупки продукта к заказу.</param>
        /// <param name="orderPricingTime"> Время взятия цены и остатков для товаров заказа. </param>
        public OrderItemProductOpenPriceEditState(IOrderItemProductModel product, string comment, bool isReadOnlyComment,
            bool isForPurchase, DateTime? orderPricingTime)
        {
            if (product == null)
            {
                throw new ArgumentNullException(nameof(product));
            }

            this.product = product;
            this.comment = comment;
            this.isReadOnlyComment = isReadOnlyComment;
            this.isForPurchase = isForPurchase;
            this.orderPricingTime = orderPricingTime;
        }

        public override View Enter(IPopup popup)
        {
            // The model is rebuilt from the stored arguments on each Enter and registered for
            // disposal with the state.
            var model = AddDisposable(ViewState.ModelFactory.GetOrderItemProductOpenPriceEdit(product, comment, isReadOnlyComment, isForPurchase, orderPricingTime));
            // The controller works on the same model the view is bound to, and it is given the
            // popup.
            AddDisposable(ViewState.ControllerFactory.GetOrderItemProductOpenPriceEdit(model, popup));

            var modelView = ViewState.GetView<OrderItemProductOpenPriceEditView>(model);
            modelView.Init();

            return modelView;
        }

        protected override Pair<decimal, string>? ConvertResult(object result)
        {
            // The as cast to a nullable struct gives null for any result that is not a boxed
            // Pair<decimal, string>; for example, a null result returns null.
            return result as Pair<decimal, string>?;
        }
    }
}
