/*
 * Runs the e-invoice editing popup for a customer and turns a confirmed dialog into an
 * EInvoicePopupResult. The constructor wraps the given customer entity in a disposable customer
 * model, using the personal data processing settings from config, and stores the display and
 * default flags. Enter passes that model and the flags to the e-invoice edit model factory and
 * attaches a controller for the popup. ConvertResult then reads the edited values back from the
 * model, so Enter must have run before any result is converted.
 */
using Brarovo.CashServer.Services.Data;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;
using Brarovo.Front.Common.Ui.MvcFramework;

namespace Brarovo.Front.Main.MVC.States
{
    internal sealed class EInvoiceEditState : PopupState<EInvoicePopupResult>
    {
        private readonly ICustomerModel customerModel;
        /// <summary>
        /// Assigned only in Enter; ConvertResult dereferences it when the dialog returns OK.
        /// </summary>
        private IEInvoiceEditModel model;
        private readonly bool canShowCustomersButton;
        private readonly bool defaultPrintReceiptCheque;
        private readonly bool canShowCancelEinvoiceButton;
        private readonly bool isPrintReceiptChequeVisible;
        private readonly bool isExistingCompany;
        // Признак деления НДС по товарам
        private readonly bool isSplitVat;
        /// <summary>
        /// Not readonly because ConvertResult replaces it with the values edited in the popup, or
        /// with null.
        /// </summary>
        private PaCompanyDetails paCompanyDetails;
        private readonly bool isPaVisible;
        private readonly bool isSplitVatVisible;

        public EInvoiceEditState(ICustomerEntity baseCustomer,
            bool canShowCustomersButton,
            bool canShowCancelEinvoiceButton,
            bool defaultPrintReceiptCheque,
            bool isExistingCompany,
            bool isPrintReceiptChequeVisible,
            bool isSplitVat,
            bool isPaVisible,
            PaCompanyDetails paCompanyDetails,
            bool isSplitVatVisible
        )
        {
            if (baseCustomer == null) throw new System.ArgumentNullException(nameof(baseCustomer));
            // Created in the constructor rather than in Enter, so the customer model exists for
            // the whole life of the state and is disposed with it.
            customerModel = AddDisposable(ViewState.ModelFactory.CreateCustomerModel(baseCustomer, ViewState.Services.Config.CorporatedProps.PersonalDataProcessingSettings));
            this.canShowCustomersButton = canShowCustomersButton;
            this.defaultPrintReceiptCheque = defaultPrintReceiptCheque;
            this.canShowCancelEinvoiceButton = canShowCancelEinvoiceButton;
            this.isPrintReceiptChequeVisible = isPrintReceiptChequeVisible;
            this.isExistingCompany = isExistingCompany;
            this.paCompanyDetails = paCompanyDetails;
            this.isSplitVat = isSplitVat;
            this.isPaVisible = isPaVisible;
            this.isSplitVatVisible = isSplitVatVisible;
        }

        public override View Enter(IPopup popup)
        {
            model = AddDisposable(ViewState.ModelFactory.GetEInvoiceEditModel(
                customerModel,
                canShowCustomersButton,
                canShowCancelEinvoiceButton,
                defaultPrintReceiptCheque,
                isExistingCompany,
                isPrintReceiptChequeVisible,
                isSplitVat,
                isPaVisible,
                paCompanyDetails,
                isSplitVatVisible
            ));
			AddDisposable(ViewState.ControllerFactory.GetEInvoice(model, popup));
			
            return ViewState.GetView<EInvoiceEditView>(model);
        }

        protected override EInvoicePopupResult ConvertResult(object result)
        {
            if (IsDialogResultOk(result))
            {
                // Copies the edited customer's id, name, address, code, accounting reason code and
                // each full-address part into the organization details that are returned.
                var companyDetail = new OrganizationDetailsInfo(
                    model.Customer.Id,
                    model.Customer.Name,
                    model.Customer.CounteragentAddress,
                    model.Customer.CounteragentCode,
                    model.Customer.CounteragentAccountingReasonCode,
                    model.Customer.CounteragentFullAddressPostCode,
                    model.Customer.CounteragentFullAddressCountry,
                    model.Customer.CounteragentFullAddressRegion,
                    model.Customer.CounteragentFullAddressCity,
                    model.Customer.CounteragentFullAddressStreet,
                    model.Customer.CounteragentFullAddressHouse
                );

                // PA details are rebuilt from the model's document number, CUP code, CIG code and
                // document type only when IsPA is set; otherwise any details given to the
                // constructor are replaced with null.
                if (model.IsPA)
                {
                    paCompanyDetails = new PaCompanyDetails
                    {
                        DocumentNumber = model.PaDocumentNumber,
                        CupCode = model.CupCode,
                        CigCode = model.CigCode,
                        DocumentType = model.PaDocumentType
                    };
                }
                else
                {
                    paCompanyDetails = null;
                }

                return new EInvoicePopupResult(companyDetail, paCompanyDetails, model.PrintReceiptCheque, model.IsSplitVat);
            }

            // An Ignore result yields an EInvoicePopupResult built with no arguments, which
            // differs from the null returned for every other non-OK result such as cancel.
            if (IsDialogResultIgnore(result))
            {
                return new EInvoicePopupResult();
            }

            return null;
        }
    }
}
