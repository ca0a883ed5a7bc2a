/*
 * Popup state that only displays a list of cash register info models in a CashRegistersInfoView,
 * with no controller of its own.
 */
using System.Collections.Generic;
using Brarovo.CashServer.Services.Data.LockInfo;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;
using Brarovo.Framework.Common;

namespace Brarovo.Front.Main.MVC.States
{
    internal sealed class CashRegistersInfoState : PopupState
    {
        private readonly IList<ICashRegisterInfoModel> cashRegisters;

        public CashRegistersInfoState(IList<ICashRegisterInfoModel> cashRegisters)
        {
            // The list is stored as passed, without a null check, and handed straight to the view
            // in Enter.
            this.cashRegisters = cashRegisters;
        }

        public override View Enter(IPopup popup)
        {
            return ViewState.GetView<CashRegistersInfoView>(cashRegisters);
        }
    }
}
