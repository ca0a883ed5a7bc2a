// Stand-in for the product's time-of-day and week-day helpers (Brarovo.Data.DayTime, Brarovo.Common week days).
using System;
using System.Globalization;

namespace Brarovo.Data
{
    /// <summary>A time of day as whole minutes since midnight.</summary>
    public class DayTime
    {
        public DayTime(int minutes)
        {
            Minutes = minutes;
        }

        public int Minutes { get; }

        public override string ToString() => $"{Minutes / 60:00}:{Minutes % 60:00}";
    }
}

namespace Brarovo.Common
{
    public static class DateTimeUtils
    {
        /// <summary>Monday is 0, Sunday is 6.</summary>
        public static int GetDayOfWeekNumber(DayOfWeek dayOfWeek) => ((int)dayOfWeek + 6) % 7;

        public static DayOfWeek GetDayOfWeek(int dayNumber) => (DayOfWeek)((dayNumber + 1) % 7);
    }

    public struct WeekDays
    {
        private WeekDays(DayOfWeek dayOfWeek)
        {
            DayOfWeek = dayOfWeek;
        }

        public DayOfWeek DayOfWeek { get; }

        public static WeekDays FromDayOfWeek(DayOfWeek dayOfWeek) => new WeekDays(dayOfWeek);
    }
}

namespace Brarovo.Common.Localization
{
    public static class WeekDaysLocalizationExtensions
    {
        public static string GetLocalShortName(this WeekDays day) =>
            CultureInfo.CurrentUICulture.DateTimeFormat.GetAbbreviatedDayName(day.DayOfWeek);
    }
}
