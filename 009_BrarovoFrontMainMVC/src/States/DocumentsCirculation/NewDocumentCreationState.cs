/*
 * Popup for creating a new document, optionally preset with a document type, product and amount.
 * BeforeEnter refuses to open unless a license connection for module 800 can be obtained. The
 * connection token is then registered so it is released together with the state. Enter builds the
 * payment-type list, creates the model and controller and returns the bound view.
 */
using System.Collections.Generic;
using System.Linq;
using Brarovo.CashServer.Services.Data;
using Brarovo.CashServer.Services.Data.Documents;
using Brarovo.Data;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.DocumentsCirculation;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Model;
using Brarovo.Front.Views;
using View = Brarovo.Front.Common.Ui.MvcFramework.View;

namespace Brarovo.Front.Main.MVC.States.DocumentsCirculation {
	/// <summary>
	/// Состояние диалога создания нового документа
	/// </summary>
	internal sealed class NewDocumentCreationState : PopupState {
		public DocumentType DocumentType { get; set; }

		public IProduct Product { get; set; }

		public decimal Amount { get; set; }

		/// <summary>
		/// With this constructor, Product stays null and Amount stays 0 until the properties are
		/// set.
		/// </summary>
		public NewDocumentCreationState() {
		}

		public NewDocumentCreationState(DocumentType documentType, IProduct product, decimal amount) {
			DocumentType = documentType;
			Product = product;
			Amount = amount;
		}

		public override bool BeforeEnter() {
			// The base checks run first; the license connection is requested only if they pass.
			if (!base.BeforeEnter())
				return false;

			// проверяем лицензию на модуль документооборота
			var licenseConnectionToken = ViewState.ViewManager.TryGetLicenseConnection(true, 800);
			if (licenseConnectionToken == null)
				return false;

			AddDisposable(licenseConnectionToken);

			return true;
		}

		public override View Enter(IPopup popup) {
			IEnumerable<IConfigurablePaymentType> configurablePaymentTypes;
			// NotDefined means no preset type, so every configurable payment type is offered.
			// Otherwise only types whose DocumentType matches are offered, for example a preset
			// type shows only its own payment types.
			if (DocumentType == DocumentType.NotDefined) {
				configurablePaymentTypes = ViewState.Services.Payment.GetConfigurablePaymentTypes();
			} else {
				// Where is deferred: the filter runs when the model enumerates the sequence and
				// reads the DocumentType property at that time.
				configurablePaymentTypes = ViewState.Services.Payment.GetConfigurablePaymentTypes()
														  .Where(
															  type => type.DocumentType == DocumentType);
			}
			// The model and controller are both registered with the state, so closing the popup
			// releases them.
			var newDocumentCreationModel = AddDisposable(ViewState.ModelFactory.GetNewDocumentCreation(configurablePaymentTypes, Product, Amount));
			AddDisposable(ViewState.ControllerFactory.GetNewDocumentCreation(newDocumentCreationModel, popup));
			return ViewState.GetView<NewDocumentCreationView>(newDocumentCreationModel);
		}
	}
}
