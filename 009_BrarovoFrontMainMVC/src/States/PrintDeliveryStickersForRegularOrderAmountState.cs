/*
 * Popup for printing delivery stickers for one order item. Enter derives a dish name for the model
 * and passes the order, item, sticker number and count straight to the controller.
 */
using System;
using Brarovo.CashServer.Services.Data.Orders;
using Brarovo.CashServer.Services.EntityBuilders.Orders;
using Brarovo.CashServer.Services.Extensions;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
    internal sealed class PrintDeliveryStickersForRegularOrderAmountState : PopupState
    {
        private readonly IOrderModel order;
        private readonly ICookingOrderItem orderItem;
        private readonly int stickerNumber;
        private readonly int count;

        /// <summary>
        /// Only order is checked for null. orderItem may be null, in which case the dish name
        /// becomes empty.
        /// </summary>
        public PrintDeliveryStickersForRegularOrderAmountState(IOrderModel order, ICookingOrderItem orderItem, int stickerNumber, int count)
        {
            if (order == null)
            {
                throw new ArgumentNullException(nameof(order));
            }

            this.order = order;
            this.orderItem = orderItem;
            this.stickerNumber = stickerNumber;
            this.count = count;
        }

        public override View Enter(IPopup popup)
        {
            // A product item builder uses its dish's localized name and a compound item builder
            // uses its own. Any other type, including null, gives string.Empty.
            var dishName = orderItem is IProductOrderItemBuilder productOrderItemBuilder
                ? productOrderItemBuilder.Dish.GetLocalizedName()
                : orderItem is ICompoundOrderItemBuilder compoundOrderItemBuilder
                    ? compoundOrderItemBuilder.GetLocalizedName()
                    : string.Empty;
            var model = AddDisposable(ModelFactory.GetPrintDeliveryStickersForRegularOrder(dishName));

            // stickerNumber and count are passed through with no checks here.
            var controller = AddDisposable(ControllerFactory.GetPrintDeliveryStickersForRegularOrder(popup, order, orderItem,
                stickerNumber, count));

            return GetView<PrintStickersForRegularOrderAmountView>(model);
        }
    }
}
