// Stand-in for the product's cash-server report library (Brarovo.CashServer.Services.Data.ReportSettings): the built-in
// reports the front-end prints from its screens' models, so they live in this project. Each gives print markup: a title
// and the lines it has.
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;
using Brarovo.CashServer.Services.Data;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.TimeManagement;

namespace Brarovo.CashServer.Services.Data.ReportSettings
{
    /// <summary>The employees' attendances of an operational day.</summary>
    public class EmployeeAttendanceReport
    {
        private readonly IOperationalDayWizardModel employeesAttendances;
        private readonly List<XElement> lines = new List<XElement>();

        public EmployeeAttendanceReport(IOperationalDayWizardModel employeesAttendances)
        {
            this.employeesAttendances = employeesAttendances;
        }

        public ICashRegister CashRegister { get; set; }

        public EmployeeAttendanceReportSettings Settings { get; set; }

        /// <summary>Makes the report's lines from the settings (the period) and the cash register.</summary>
        public void Calculate()
        {
            lines.Clear();
            if (CashRegister != null)
                lines.Add(new XElement("left", CashRegister.Name));
            var begin = Settings?.DateBegin ?? employeesAttendances.TimeInterval.Begin;
            var end = Settings?.DateEnd ?? employeesAttendances.TimeInterval.End;
            lines.Add(new XElement("left", string.Format(CultureInfo.CurrentCulture, "{0:g} - {1:g}", begin, end)));
        }

        public XElement GetMarkup() => new XElement("doc", new XElement("f0", "Employee attendance"), lines);
    }

    /// <summary>The products in the stop list being edited.</summary>
    public class StopListReport
    {
        public StopListReport(IStopListEditModel stopList)
        {
        }

        public XElement GetMarkup() => new XElement("doc", new XElement("f0", "Stop list"));
    }
}
