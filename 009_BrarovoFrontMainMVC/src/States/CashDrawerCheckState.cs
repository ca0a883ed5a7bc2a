/*
 * Popup state that asks for the CAN_OPEN_DRAWER permission while the cash drawer check runs. It is
 * skipped when the register does not require a drawer check. Otherwise Enter builds a single-user
 * employee permission model with a localized warning that names the permission. It then attaches a
 * permission controller and a drawer-check controller to the same popup and returns an initialized
 * CashDrawerCheckView.
 */
using System;
using Brarovo.CashServer.Services;
using Brarovo.CashServer.Services.Data;
using Brarovo.Data;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Localization.Resources;
using Brarovo.Front.Views;
using Brarovo.Framework.Common;

namespace Brarovo.Front.Main.MVC.States
{
    /// <summary>
    /// Состояние проверки денежного ящика
    /// </summary>
    internal sealed class CashDrawerCheckState : PopupState
    {
        private readonly ICashRegister cashRegister;

        public CashDrawerCheckState(ICashRegister cashRegister)
        {
            this.cashRegister = cashRegister;
        }

        public override bool BeforeEnter()
        {
            // The && short-circuits, so the base BeforeEnter runs only when the register has
            // CheckCashDrawer set; if the result is false, the popup is not entered.
            return cashRegister.CheckCashDrawer && base.BeforeEnter();
        }

        public override View Enter(IPopup popup)
        {
            const Permission permission = Permission.CAN_OPEN_DRAWER;
            var permissionModel = AddDisposable(ViewState.ModelFactory.GetPermissions(
                permission.AsSequence(),
                PermissionsCheckMode.SingleUser,
                String.Empty,
                UserType.Employee,
                null,
                String.Format(PaymentPageLocalResources.CashDrawerPermissionWarning, permission.LocalName),
                String.Empty,
                null));

            // This controller is registered through RegisterKeyboardController and receives the
            // state's InputEvents, unlike the drawer-check controller below, which is only kept as
            // a disposable.
            RegisterKeyboardController(ViewState.ControllerFactory.GetPermissions(permissionModel, popup, InputEvents));
            AddDisposable(ViewState.ControllerFactory.GetCashDrawerCheck(cashRegister, popup));

            return ViewState.GetView<CashDrawerCheckView>(permissionModel).Init();
        }
    }
}
