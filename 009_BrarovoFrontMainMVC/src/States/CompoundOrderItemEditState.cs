/*
 * Opens a modal popup for editing an existing compound order item or for creating one from
 * creation parameters, and returns the resulting item. The constructor rejects null arguments.
 * Enter passes them with the popup to the controller factory and builds the view on the
 * controller's model. ConvertResult returns null for any DialogResult and otherwise casts the
 * result to the compound item.
 */
using System;
using Brarovo.CashServer.Services;
using Brarovo.CashServer.Services.Data.Orders;
using Brarovo.Framework.Common;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.CompoundOrderItems;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Products.Menus;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Resource;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Controllers.Interfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
    /// <summary>
    /// Состояние окна <see cref="CompoundOrderItemEditModalView"/> и контроллера
    /// <see cref="ICompoundOrderItemEditController"/>.
    /// </summary>
    internal sealed class CompoundOrderItemEditState : PopupState<ICompoundOrderItem>
    {
        /// <summary>
        /// Either an existing item to edit or the parameters for creating a new one, forwarded as
        /// is to the controller.
        /// </summary>
        private readonly Either<ICompoundOrderItem, CompoundItemCreateParams> args;
        private readonly IProductTreeFilter productFilter;
        private readonly IBaseOrder order;

        public CompoundOrderItemEditState(
            Either<ICompoundOrderItem, CompoundItemCreateParams> args,
            IProductTreeFilter productFilter,
            IBaseOrder order)
        {
            if (args == null)
                throw new ArgumentNullException(nameof(args));
            if (productFilter == null)
                throw new ArgumentNullException(nameof(productFilter));
            if (order == null)
                throw new ArgumentNullException(nameof(order));

            this.args = args;
            this.productFilter = productFilter;
            this.order = order;
        }

        public override View Enter(IPopup popup)
        {
            ICompoundOrderItemEditController controller = AddDisposable(
                ViewState.ControllerFactory.GetCompoundOrderItemEdit(
                    args,
                    productFilter,
                    order,
                    popup,
                    null));
            // The view is built on the model exposed by the controller; this state creates no
            // model of its own.
            return ViewState.GetView<CompoundOrderItemEditModalView>(controller.Model);
        }

        protected override ICompoundOrderItem ConvertResult(object result)
        {
            // Any DialogResult, even a positive one, means no item. Only a non-dialog result is
            // cast: a null result casts to null, and a result of another type throws
            // InvalidCastException.
            if (result is Front.Common.MessageBox.DialogResult)
                return null;

            return (ICompoundOrderItem)result;
        }
    }
}
