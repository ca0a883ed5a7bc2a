/*
 * Models one opening-hours range and converts it to and from text such as "08:30-17:00". It also
 * splits a semicolon-separated list of ranges into an array through Parse. Two literal strings
 * stand for a day off and a full day, and Parse and ToString both check them before any time
 * parsing. The class has only a DataContract, so protobuf-net cannot serialize it.
 */
namespace jalneLio.Service.Contracts.Data
{
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Runtime.Serialization;

    [DataContract]
    public class OrganizationWorkTime
    {
        /// <summary>
        /// AllDayStr and DayOffStr are compared as exact text, in both directions, so "0:00-24:00"
        /// is not recognized as a full day.
        /// </summary>
        private const string AllDayStr = "00:00-24:00";

        private const string DayOffStr = "00:00-00:00";

        private const string TimeFormat = @"hh\:mm";

        [DataMember(IsRequired = true)]
        public TimeSpan? From { get; set; }

        [DataMember(IsRequired = true)]
        public TimeSpan? To { get; set; }

        [DataMember(IsRequired = true)]
        public bool AllDay { get; set; }

        [DataMember(IsRequired = true)]
        public bool DayOff { get; set; }

        /// <summary>
        /// DayOff is checked before AllDay, so a value with both flags set prints as "00:00-00:00".
        /// If either bound is missing, the result is an empty string. From 8h30 and To 17h give
        /// "08:30-17:00".
        /// </summary>
        public override string ToString()
        {
            if (this.DayOff)
            {
                return DayOffStr;
            }

            if (this.AllDay)
            {
                return AllDayStr;
            }

            if (!this.From.HasValue || !this.To.HasValue)
            {
                return string.Empty;
            }

            return ConvertTimeSpan(this.From) + "-" + ConvertTimeSpan(this.To);
        }

        /// <summary>
        /// StringSplitOptions.None keeps empty segments. For example, "08:00-12:00;;00:00-00:00"
        /// yields three elements, and the middle one has every field at its default.
        /// </summary>
        public static OrganizationWorkTime[] ConvertWorkTime(string workTime)
        {
            if (string.IsNullOrEmpty(workTime))
            {
                return Array.Empty<OrganizationWorkTime>();
            }

            return workTime
                .Split(new [] {';'}, StringSplitOptions.None)
                .Select(Parse)
                .ToArray();
        }

        /// <summary>
        /// Returns an object with all defaults for empty input, for text that does not split into
        /// exactly two parts ("08:00-12:00-13:00" has three), or for an unparsable start. If only
        /// the end fails to parse, From is cleared, so the result never has one bound without the
        /// other.
        /// </summary>
        public static OrganizationWorkTime Parse(string val)
        {
            var result = new OrganizationWorkTime();
            if (string.IsNullOrEmpty(val))
            {
                return result;
            }

            if (val == DayOffStr)
            {
                result.DayOff = true;
                return result;
            }

            if (val == AllDayStr)
            {
                result.AllDay = true;
                return result;
            }

            var split = val.Split('-');
            if (split.Length != 2)
            {
                return result;
            }

            TimeSpan timeSpan;
            if (TimeSpan.TryParseExact(split[0], TimeFormat, CultureInfo.InvariantCulture, out timeSpan))
            {
                result.From = timeSpan;
            }
            else
            {
                return result;
            }

            if (TimeSpan.TryParseExact(split[1], TimeFormat, CultureInfo.InvariantCulture, out timeSpan))
            {
                result.To = timeSpan;
            }
            else
            {
                result.From = null;
            }

            return result;
        }

        /// <summary>
        /// A null input returns an empty string. The hh format shows only the hours component, so a
        /// value of 1 day 2 hours prints as "02:00".
        /// </summary>
        public static string ConvertTimeSpan(TimeSpan? time)
        {
            return time?.ToString(TimeFormat) ?? string.Empty;
        }
    }
}
