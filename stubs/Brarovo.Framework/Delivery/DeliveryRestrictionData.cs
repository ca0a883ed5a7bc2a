// Stand-in for the product's delivery restriction settings (Brarovo.Common.Services.DeliveryServices.Restrictions):
// the data the Front's config holds and the check result the restriction checks return.
using System;
using System.Collections.Generic;
using Brarovo.Data;

namespace Brarovo.Common.Services.DeliveryServices.Restrictions
{
    public interface IDeliveryRestrictions
    {
        IEnumerable<IDeliveryRestrictionItem> Restrictions { get; }
        bool UseSameRestrictionsOnAllWeek { get; }
        bool UseSameWorkTimeInterval { get; }
        DayTime DefaultFrom { get; }
        DayTime DefaultTo { get; }
        bool UseSameMinSum { get; }
        decimal? DefaultMinSum { get; }
    }

    public interface IDeliveryRestrictionItem
    {
        string Zone { get; }
        /// <summary>One bit per day, indexed by <see cref="DateTimeUtils.GetDayOfWeekNumber"/>.</summary>
        int WeekMap { get; }
        DayTime From { get; }
        DayTime To { get; }
        decimal? MinSum { get; }
        Guid? DepartmentId { get; }
        Guid? DeliveryTerminalId { get; }
    }

    public class DeliveryRestrictions : IDeliveryRestrictions
    {
        public List<IDeliveryRestrictionItem> Restrictions { get; set; } = new List<IDeliveryRestrictionItem>();
        IEnumerable<IDeliveryRestrictionItem> IDeliveryRestrictions.Restrictions => Restrictions;
        public bool UseSameRestrictionsOnAllWeek { get; set; }
        public bool UseSameWorkTimeInterval { get; set; }
        public DayTime DefaultFrom { get; set; }
        public DayTime DefaultTo { get; set; }
        public bool UseSameMinSum { get; set; }
        public decimal? DefaultMinSum { get; set; }
    }

    public class DeliveryRestrictionItem : IDeliveryRestrictionItem
    {
        public string Zone { get; set; }
        public int WeekMap { get; set; }
        public DayTime From { get; set; }
        public DayTime To { get; set; }
        public decimal? MinSum { get; set; }
        public Guid? DepartmentId { get; set; }
        public Guid? DeliveryTerminalId { get; set; }
    }

    public enum HousesRangeType
    {
        All,
        Odd,
        Even,
        Specific
    }

    public sealed class CheckConditionResult
    {
        private CheckConditionResult(bool allowed, string message, long deliveryDurationInMinutes)
        {
            Allowed = allowed;
            Message = message;
            DeliveryDurationInMinutes = deliveryDurationInMinutes;
        }

        public bool Allowed { get; }
        public string Message { get; }
        public long DeliveryDurationInMinutes { get; }

        public static CheckConditionResult CreateAllow() => new CheckConditionResult(true, null, 0);

        public static CheckConditionResult Reject(string message, long deliveryDurationInMinutes) =>
            new CheckConditionResult(false, message, deliveryDurationInMinutes);
    }
}
