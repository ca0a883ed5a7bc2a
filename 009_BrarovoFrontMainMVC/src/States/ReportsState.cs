/*
 * Full screen listing reports. Entry is always allowed, even from another reports screen. Enter
 * builds the reports model from the given list, selected report and cash register, then the
 * controller over that model, and assigns the view.
 */
using System.Collections.Generic;
using Brarovo.CashServer.Services.Data;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
	internal sealed class ReportsState : ScreenState
	{
		private readonly List<IReport> reports;
		private readonly IReport selectedReport;
		private readonly ICashRegister cashRegister;

		public ReportsState(List<IReport> reports, IReport selectedReport, ICashRegister cashRegister) : base(null)
		{
			this.reports = reports;
			this.selectedReport = selectedReport;
			this.cashRegister = cashRegister;
		}

		protected override bool BeforeEnterOverride(IScreenState oldState, bool navigatingBackward)
		{
			return true;
		}

		public override void Enter()
		{
			IReportsModel model = AddDisposable(ModelFactory.GetReports(reports, selectedReport, cashRegister));
			AddDisposable(ControllerFactory.GetReports(model));
			View = ViewFactory.GetView<ReportsView>(model);
		}
	}
}
