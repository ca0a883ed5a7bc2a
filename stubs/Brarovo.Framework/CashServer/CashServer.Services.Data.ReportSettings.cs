// Stand-in for the product's cash-server client libraries (Brarovo.CashServer.*): namespace Brarovo.CashServer.Services.Data.ReportSettings, only the members the front-end calls.
using System;

namespace Brarovo.CashServer.Services.Data.ReportSettings
{
    public class EmployeeAttendanceReport
    {
    }

    public enum EmployeeAttendanceReportSettings
    {
        DateBegin,
        DateEnd,
        IncludeAttendancesClosedAfterPeriodEnd,
        IncludeAttendancesOpenedBeforePeriodBegin,
        IncludeOpenAttendances,
    }

    public class ReportTemplates
    {
    }

    public enum StiReportType
    {
        COOKING_COMPLETE_STICKER,
        DELIVERY_STICKER,
        DELIVERY_STICKER_FOR_REGULAR_ORDER,
        PRICE_TICKET,
    }

    public class StopListReport
    {
    }
}
