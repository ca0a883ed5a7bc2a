// Stand-in for the product's model interfaces library (Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces):
// only the members the front-end calls, typed as its callers use them.
using System;

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.TimeManagement
{
    public enum DateTimeEditDialogResultType
    {
        Cancel,
        Ok,
        SwitchRequest,
    }
    public interface IAttendanceEditModel : IDisposable { }
    public interface IAttendanceModel { }
    public interface IAttendancesTimeIntervalModel { }
    public interface IDateTimeEditModel
    {
        DateTime? Date { get; }
        string Title { get; set; }
    }
    public interface IDeliveryIntervalsDateTimeEditModel
    {
        string Title { get; set; }
    }
    public interface IEmployeeModel : IDisposable
    {
        IEmployeeModel CreateCopy();
    }
    public interface IOperationalDayWizardModel : IDisposable
    {
        ITimeIntervalModel TimeInterval { get; }
    }
    public interface ITimeIntervalModel
    {
        DateTime Begin { get; }
        DateTime End { get; }
    }
    public interface ITimeSpanEditModel : IDisposable
    {
        TimeSpan Time { get; }
    }
}
