/*
 * Shows the external company search popup for one e-invoice country type and returns the chosen
 * ExternalCompanyInfo. Enter builds the search model for that country, attaches its controller to
 * the popup and returns the view.
 */
using Brarovo.CashServer.Services.Data;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;
using Brarovo.Front.Common.Ui.MvcFramework;

namespace Brarovo.Front.Main.MVC.States
{
    internal sealed class ExternalCompanySearchState : PopupState<ExternalCompanyInfo>
    {
        private EInvoiceCountryType countryType;

        public ExternalCompanySearchState(EInvoiceCountryType eInvoiceCountryType)
        {
            countryType = eInvoiceCountryType;
        }

        public override View Enter(IPopup popup)
        {
            var viewModel = AddDisposable(ViewState.ModelFactory.GetExternalCompanySearch(countryType));
            AddDisposable(ViewState.ControllerFactory.GetExternalCompanySearch(viewModel, popup));

            return ViewState.GetView<ExternalCompanySearchView>(viewModel);
        }

        protected override ExternalCompanyInfo ConvertResult(object result)
        {
            // Results of any other type, or null, give null.
            return result as ExternalCompanyInfo;
        }
    }
}
