/*
 * Popup for picking tables on a section schema. The caller supplies the model and preselected
 * tables, which go to the controller; only the controller is handed to AddDisposable. The result
 * pairs a DateTime with the chosen tables.
 */
using System;
using System.Collections.Generic;
using Brarovo.Framework.Common;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Extensions;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Sections;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Tables;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Controllers.Interfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
	internal sealed class ReservesSectionSchemaState : PopupState<Pair<DateTime, TableModelsList>?>
	{
		private readonly IReservesSectionSchemaModel reservesSectionSchemaModel;
		private readonly IEnumerable<ITableModel> preselectedTables;

		public ReservesSectionSchemaState(IReservesSectionSchemaModel reservesSectionSchemaModel,
			IEnumerable<ITableModel> preselectedTables)
		{
			this.reservesSectionSchemaModel = reservesSectionSchemaModel;
			this.preselectedTables = preselectedTables;
		}

		public override View Enter(IPopup popup)
		{
			AddDisposable(ControllerFactory.GetReservesSectionSchema(popup, reservesSectionSchemaModel, preselectedTables));
			return GetView<ReservesSectionSchemaView>(reservesSectionSchemaModel);
		}

		protected override Pair<DateTime, TableModelsList>? ConvertResult(object result)
		{
			// Any result that is not such a pair, including null, gives null.
			return result as Pair<DateTime, TableModelsList>?;
		}
	}
}
