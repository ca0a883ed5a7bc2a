/*
 * Describes one schedule entry for a bonus factor, with a time window from TimeFrom to TimeTo and
 * one flag for each weekday. Further flags name the order events it applies on, and TimeZoneSource
 * with FixedTimeZoneId chooses the time zone. It is serialized only through DataContract, and
 * every member is required.
 */
using System;
using System.Runtime.Serialization;
using jalneLio.Common.Enums;

namespace jalneLio.Service.Contracts.Data
{
    [DataContract]
	public sealed class BonusFactorScheduleInfo
	{
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
        
        /// <summary>
        /// TimeFrom and TimeTo are plain TimeSpans, and nothing here checks their order or range,
        /// so the consuming code must interpret them.
        /// </summary>
        [DataMember(IsRequired = true)]
		public TimeSpan TimeFrom { get; set; }
        
        [DataMember(IsRequired = true)]
		public TimeSpan TimeTo { get; set; }
        
        [DataMember(IsRequired = true)]
		public bool Monday { get; set; }
        
        [DataMember(IsRequired = true)]
		public bool Tuesday { get; set; }
        
        [DataMember(IsRequired = true)]
		public bool Wednesday { get; set; }
        
        [DataMember(IsRequired = true)]
		public bool Thursday { get; set; }
        
        [DataMember(IsRequired = true)]
		public bool Friday { get; set; }
        
        [DataMember(IsRequired = true)]
		public bool Saturday { get; set; }
        
        [DataMember(IsRequired = true)]
		public bool Sunday { get; set; }
        
        [DataMember(IsRequired = true)]
		public bool ApplyOnCreateOrder { get; set; }
        
        [DataMember(IsRequired = true)]
		public bool ApplyOnCloseOrder { get; set; }
        
        [DataMember(IsRequired = true)]
		public bool ApplyOnOrderItemPrintTime { get; set; }
        
        [DataMember(IsRequired = true)]
		public TimeZoneSource TimeZoneSource { get; set; }
        
        /// <summary>
        /// FixedTimeZoneId is carried whatever TimeZoneSource holds, and nothing in this class ties
        /// the two together.
        /// </summary>
        [DataMember(IsRequired = true)]
		public string FixedTimeZoneId { get; set; }
	}
}
