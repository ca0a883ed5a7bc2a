/*
 * Popup state that collects receipt delivery details: whether to print, a phone for SMS and an
 * email. It returns them as ChequeAdditionalInfo. The model is built in the constructor from the
 * receipt options, default email, existing info and register flags, so it exists before Enter
 * binds it to the view.
 */
using System;
using Brarovo.CashServer.Services.Data;
using Brarovo.Data;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Model;
using Brarovo.Framework.Common.Phone;
using Brarovo.Framework.Localization;

namespace Brarovo.Front.Main.MVC.States
{
    /// <summary>
    /// Состояние ChequeAdditionalInfo
    /// </summary>
    public sealed class ChequeAdditionalInfoState : PopupState<ChequeAdditionalInfo>
    {
        private readonly IChequeAdditionalInfoViewModel model;

        public ChequeAdditionalInfoState(
            ChequeReceiveType chequeOptions,
            string chequeDefaultEmail,
            ChequeAdditionalInfo chequeInfo,
            bool isVirtualCashRegister,
            bool needPrintReceipt)
        {
            this.model = AddDisposable(ViewState.ModelFactory.GetChequeAdditionalInfo(
                chequeOptions,
                chequeDefaultEmail,
                chequeInfo,
                isVirtualCashRegister,
                needPrintReceipt));
        }

        public override View Enter(IPopup popup)
        {
            return ViewState.GetView<Views.ChequeAdditionalInfoView>(model);
        }

        protected override ChequeAdditionalInfo ConvertResult(object result)
        {
            // A cancelled dialog or invalid input yields null rather than a partially filled
            // result.
            if (!IsDialogResultOk(result) || !model.IsValidInput)
                return null;

            // The phone is normalized with the current culture name and the cafe's country phone
            // code only when SMS is wanted. Phone and email are null when their channel is off,
            // while the receipt flag and retail address are always copied.
            return new ChequeAdditionalInfo(
                model.NeedReceipt,
                model.NeedSMS ? model.Phone.Normalize(Localizer.Culture.Name, defaultCountryIso2Name: null, ViewState.Services.Config.CafeSetup.Instance.CountryPhoneCode) : null,
                model.NeedEmail ? model.Email : null, model.RetailAddress);
        }
    }
}
