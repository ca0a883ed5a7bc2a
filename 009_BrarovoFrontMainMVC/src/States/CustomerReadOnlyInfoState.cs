/*
 * Shows a customer in a read-only popup and reports whether it closed with an OK result. The
 * constructor requires the customer and an order builder, while userWalletsInfo is not checked. It
 * also reads the personal data processing settings once from FrontCorporatedProperties. Enter
 * passes all of these, with the canUnbindCustomer flag, to the model factory, then creates the
 * controller for the model and popup and builds the view.
 */
using System;
using Brarovo.CashServer.Data;
using Brarovo.CashServer.Services.Data;
using Brarovo.CashServer.Services.Data.BraratroCard51.Contracts;
using Brarovo.CashServer.Services.EntityBuilders.Orders;
using Brarovo.Data;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
    /// <summary>
    /// Предоставляет доступ к отображению клиента в режиме "только для чтения".
    /// </summary>
    internal sealed class CustomerReadOnlyInfoState : PopupState<bool>
    {
        private readonly ICustomerEntity customer;
        private readonly IBaseOrderBuilder orderBuilder;
        private readonly bool canUnbindCustomer;
        /// <summary>
        /// Not null-checked, unlike customer and orderBuilder, and forwarded to the model factory
        /// as received.
        /// </summary>
        private readonly UserWalletsInfo userWalletsInfo;
        private readonly PersonalDataProcessingSettings settings;

        public CustomerReadOnlyInfoState(ICustomerEntity customer, IBaseOrderBuilder orderBuilder, bool canUnbindCustomer, UserWalletsInfo userWalletsInfo)
        {
            if (customer == null)
                throw new ArgumentNullException(nameof(customer));
            if (orderBuilder == null)
                throw new ArgumentNullException(nameof(orderBuilder));

            this.customer = customer;
            this.orderBuilder = orderBuilder;
            this.canUnbindCustomer = canUnbindCustomer;
            this.userWalletsInfo = userWalletsInfo;
            settings = FrontCorporatedProperties.Instance.PersonalDataProcessingSettings;
        }

        public override View Enter(IPopup popup)
        {
            // Every constructor value and the settings go into the model, so the controller and
            // view see them only through it.
            var model = AddDisposable(ViewState.ModelFactory.GetCustomerReadOnlyInfo(customer, orderBuilder, canUnbindCustomer, userWalletsInfo, settings));
            AddDisposable(ViewState.ControllerFactory.GetCustomerReadOnlyInfo(model, popup));
            return ViewState.GetView<CustomerReadOnlyInfoView>(model);
        }

        protected override bool ConvertResult(object result)
        {
            // True only for an OK dialog result, and false for any other outcome.
            return IsDialogResultOk(result);
        }
    }
}
