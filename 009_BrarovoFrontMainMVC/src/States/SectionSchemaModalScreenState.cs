/*
 * Popup that lets the user pick tables on the section schema, starting with the given tables
 * already selected. It refreshes the nearest reserves on the shared schema model and attaches a
 * table-selection controller. The chosen tables come back as a TableModelsList.
 */
using System.Collections.Generic;
using Brarovo.Common.Ui.Mvvm;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Sections;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
	internal sealed class SectionSchemaModalScreenState : PopupState<TableModelsList>
	{
		private readonly IEnumerable<ITableModel> preselectedTables;

		/// <summary>
		/// preselectedTables is not checked and is passed to the table-selection controller as it
		/// is.
		/// </summary>
		public SectionSchemaModalScreenState(IEnumerable<ITableModel> preselectedTables)
		{
			this.preselectedTables = preselectedTables;
		}

		public override View Enter(IPopup popup)
		{
			ISectionSchemaModel model = ViewState.ModelFactory.SectionSchema;
			model.UpdateNearestReserves();

			AddDisposable(ViewState.ControllerFactory.GetTableSelection(popup, model, preselectedTables));
			return ViewState.GetView<SectionSchemaModalView>(model);
		}

		protected override TableModelsList ConvertResult(object result)
		{
			// Any result that is not a TableModelsList, such as a cancel value or null, becomes
			// null.
			return result as TableModelsList;
		}
	}
}
