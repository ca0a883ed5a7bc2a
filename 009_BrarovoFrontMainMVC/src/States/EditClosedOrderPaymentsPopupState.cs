/*
 * Lets the user edit the payments of a closed order and returns the resulting payment type and sum
 * pairs. The constructor builds a money input model and, from it and the order, the edit model;
 * both are disposed with the state. Enter attaches the controller and gives the view a factory
 * that wraps each available payment type in a PaymentTypeAndCurrency with no currency.
 * ConvertResult reads the payment items only after an OK result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brarovo.CashServer.Services.Data;
using Brarovo.CashServer.Services.Data.Orders;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Payment;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.ValueInput;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;
using Brarovo.Front.Common.Ui.MvcFramework;

namespace Brarovo.Front.Main.MVC.States
{
    internal sealed class EditClosedOrderPaymentsPopupState : PopupState<IReadOnlyCollection<(IPaymentType, decimal)>>
    {
        private readonly IReadOnlyCollection<IPaymentType> paymentTypes;
        private readonly IEditClosedOrderPaymentsModel model;

        public EditClosedOrderPaymentsPopupState(IBaseOrder baseOrder, IReadOnlyCollection<IPaymentType> paymentTypes)
        {
            if (baseOrder == null) throw new ArgumentNullException(nameof(baseOrder));
            if (paymentTypes == null) throw new ArgumentNullException(nameof(paymentTypes));

            this.paymentTypes = paymentTypes;

            var moneyValueInputModel = AddDisposable(
                ViewState.ModelFactory.GetMoneyValueInput(9999999999999999999m, 0, 0, true));
            
            model = AddDisposable(ViewState.ModelFactory.GetEditClosedOrderPaymentsModel(baseOrder, moneyValueInputModel));
        }

        public override View Enter(IPopup popup)
        {
            AddDisposable(ViewState.ControllerFactory.GetEditClosedOrderPayments(model, popup));

            var view = ViewState.GetView<EditClosedOrderPaymentsPopupView>(model);
            // Select is lazy, so paymentTypes is enumerated whenever the view calls the delegate,
            // not at this point.
            view.Initialize(() => paymentTypes.Select(t => new PaymentTypeAndCurrency(t, null)));

            return view;
        }

        protected override IReadOnlyCollection<(IPaymentType, decimal)> ConvertResult(object result)
        {
            // A non-OK result and a null item list both give null, so the caller cannot tell a
            // cancel from a missing list.
            if (!IsDialogResultOk(result))
            {
                return null;
            }

            var itemsModels = model.PaymentItems;
            if (itemsModels == null)
            {
                return null;
            }

            // ToArray copies the type and sum pairs, so later changes to the model's items do not
            // change the returned collection.
            return itemsModels.Select(i => (i.Type, i.Sum)).ToArray();
        }
    }
}
