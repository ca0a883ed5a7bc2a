/*
 * Popup for managing the cash drawers of one cash register. The register and the drawer collection
 * from the caller feed the model built in Enter. On OK, ConvertResult returns that model,
 * otherwise null.
 */
using System.Collections.ObjectModel;
using Brarovo.Data;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Hardware;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
    internal sealed class ManageCashDrawersPopupState : PopupState<IManageCashDrawersModel>
    {
        private CashRegister cashRegister;

        /// <summary>
        /// The same collection instance the caller passed is handed to the model factory.
        /// </summary>
        private ObservableCollection<CashDrawerHolder> cashDrawers;

        /// <summary>
        /// Assigned in Enter; ConvertResult returns it only when the dialog result is OK.
        /// </summary>
        private IManageCashDrawersModel model;

        public ManageCashDrawersPopupState(CashRegister cashRegister, ObservableCollection<CashDrawerHolder> cashDrawers)
        {
            this.cashRegister = cashRegister;
            this.cashDrawers = cashDrawers;
        }

        public override View Enter(IPopup popup)
        {
            model = AddDisposable(ViewState.ModelFactory.GetManageCashDrawersModel(cashRegister, cashDrawers));
            AddDisposable(ViewState.ControllerFactory.GetManageCashDrawers(model, popup));
            return ViewState.GetView<ManageCashDrawersView>(model);
        }

        protected override IManageCashDrawersModel ConvertResult(object result)
        {
            return IsDialogResultOk(result) ? model : null;
        }
    }
}
