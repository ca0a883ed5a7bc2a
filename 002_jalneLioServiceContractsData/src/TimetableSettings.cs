/*
 * Describes a recurring schedule: a mode plus a set of weekdays, a day of month, and a day and
 * month for the annual case.
 */
using System.Runtime.Serialization;
using jalneLio.Common.Enums;

namespace jalneLio.Service.Contracts.Data;

[DataContract]
public class TimetableSettings
{
    /// <summary>
    /// Members take the implicit values 0 to 3 in declaration order, so Daily is the default Mode.
    /// </summary>
    public enum TimetableMode
    {
        Daily,
        Weekly,
        Monthly,
        Annually
    }

    /// <summary>
    /// The public parameterless constructor leaves Mode as Daily, every int at 0 and DaysOfWeek at
    /// its default.
    /// </summary>
    public TimetableSettings()
    {
    }

    /// <summary>
    /// Nothing is validated; for example, annuallyMonth 13 or dayOfMonth 0 is stored unchanged.
    /// </summary>
    public TimetableSettings(TimetableMode mode, DaysOfWeek daysOfWeek, int dayOfMonth, int annuallyDay,
        int annuallyMonth)
    {
        Mode = mode;
        DaysOfWeek = daysOfWeek;
        SelectedDayOfMonth = dayOfMonth;
        AnnuallyDay = annuallyDay;
        AnnuallyMonth = annuallyMonth;
    }

    [DataMember] public TimetableMode Mode { get; set; }
    [DataMember] public int SelectedDayOfMonth { get; set; }
    [DataMember] public DaysOfWeek DaysOfWeek { get; set; }

    [DataMember] public int AnnuallyDay { get; set; }

    [DataMember] public int AnnuallyMonth { get; set; }
}
