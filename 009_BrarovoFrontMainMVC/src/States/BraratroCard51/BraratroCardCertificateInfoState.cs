/*
 * Shows certificate details received from BraratroCard5 in a popup. The info object is checked for
 * null once, wrapped in a view model on Enter and displayed without a controller.
 */
using System;
using Brarovo.CashServer.Services.Data.BraratroCard51.Contracts;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views.BraratroCard51;

namespace Brarovo.Front.Main.MVC.States.BraratroCard51
{
    /// <summary>State: Certificate info from braratroCard5</summary>
    internal sealed class BraratroCardCertificateInfoState : PopupState
    {
        private readonly CertificateInfo certificateInfo;

        public BraratroCardCertificateInfoState(CertificateInfo certificateInfo)
        {
            if (certificateInfo == null)
                throw new ArgumentNullException(nameof(certificateInfo));

            this.certificateInfo = certificateInfo;
        }

        public override View Enter(IPopup popup)
        {
            // A fresh view model is built each time Enter runs, always from the same certificate
            // info.
            var viewModel = ViewState.ModelFactory.GetBraratroCardCertificateInfo(certificateInfo);
            return ViewState.GetView<BraratroCardCertificateInfoView>(viewModel);
        }
    }
}
