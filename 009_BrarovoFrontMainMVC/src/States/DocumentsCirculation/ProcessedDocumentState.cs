/*
 * Screen state that shows one already processed document: the constructor requires the document,
 * entry is always allowed, and Enter creates the document model, the ProcessedDocumentView bound
 * to it and the controller. Module 800 is declared through ILicensableState.
 */
using System;
using System.Collections.Generic;
using Brarovo.CashServer.Services.Data.Documents;
using Brarovo.Data;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.DocumentsCirculation;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Model;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States.DocumentsCirculation {
	/// <summary>
	/// Состояние просмотра обработанного документа
	/// </summary>
	internal sealed class ProcessedDocumentState : ScreenState, ILicensableState {
		private readonly IDocumentEntity document;

		// требуемые лицензионные модули
		public IEnumerable<int> LicenseModuleIds {
			get {
				yield return 800;
			}
		}

		public ProcessedDocumentState(IDocumentEntity document) : base(null) {
			if (document == null)
				throw new ArgumentNullException("document");

			this.document = document;
		}

		/// <summary>
		/// No permission check at this level: entry is always accepted.
		/// </summary>
		protected override bool BeforeEnterOverride(IScreenState oldState, bool navigatingBackward) {
			return true;
		}

		public override void Enter() {
			// The model is created before both the view and the controller, since both bind to it,
			// and it is registered for disposal with the state.
			var documentModel = AddDisposable(ViewState.ModelFactory.GetDocument(document));
			View = ViewState.ViewFactory.GetView<ProcessedDocumentView>(documentModel);

			AddDisposable(ViewState.ControllerFactory.GetProcessedDocument(documentModel));
		}
	}
}
