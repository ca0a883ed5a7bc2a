/*
 * Defines the message subscription contract, which can be carried both by DataContractSerializer
 * and by protobuf-net, so each property has a DataMember and a matching ProtoMember tag.
 * MessagesSubscriptionInfo adds one number to it. The ProtoInclude on the base makes protobuf-net
 * write that subtype as a nested message under tag 100, so the subtype's own tag 1 does not clash
 * with the base Id tag. Tag numbers are each field's identity on the wire, so renumbering or
 * reusing one breaks reading data written earlier. Properties marked IsRequired = true make
 * DataContractSerializer reject input that lacks them.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using jalneLio.Common.Enums;
using ProtoBuf;

// ReSharper disable once CheckNamespace
namespace jalneLio.Service.Contracts.Data.MessageSubscription
{
	/// <summary>
	/// Tag 100 is taken by the subtype include, so a new base property must use another number; the
	/// highest property tag in use is 41.
	/// </summary>
	[DataContract]
	[ProtoContract]
	[ProtoInclude(100, typeof(MessagesSubscriptionInfo))]
	public class MessagesSubscription
	{
		[DataMember(IsRequired = false)]
		[ProtoMember(1, IsRequired = false)]
		public Guid Id { get; set; }

		[DataMember(IsRequired = true)]
		[ProtoMember(2, IsRequired = true)]
		public LegalEntity LegalEntity { get; set; }

		[DataMember(IsRequired = false)]
		[ProtoMember(3, IsRequired = false)]
		public Organization Organization { get; set; }

		[DataMember(IsRequired = false)]
		[ProtoMember(4, IsRequired = false)]
		public Network Network { get; set; }

		[DataMember(IsRequired = true)]
		[ProtoMember(5, IsRequired = true)]
		public string Name { get; set; }

		[DataMember(IsRequired = false)]
		[ProtoMember(6, IsRequired = false)]
		public string EmailTemplate { get; set; }

		[DataMember(IsRequired = false)]
		[ProtoMember(7, IsRequired = false)]
		public string EmailSubject { get; set; }

		[DataMember(IsRequired = false)]
		[ProtoMember(8, IsRequired = false)]
		public string SmsTemplate { get; set; }

		/// <summary>
		/// This enum is not nullable, so when the value is absent it keeps the enum's zero value
		/// instead of null.
		/// </summary>
		[DataMember(IsRequired = false)]
		[ProtoMember(9, IsRequired = false)]
		public WalletNotificationType WalletNotificationType { get; set; }

		[DataMember(IsRequired = false)]
		[ProtoMember(10, IsRequired = false)]
		public Guid? WebHookSubscriptionId { get; set; }

		[DataMember(IsRequired = false)]
		[ProtoMember(11, IsRequired = false)]
		public string WebHookTemplate { get; set; }

		/// <summary>
		/// StartDate is required and not nullable, while EndDate below is nullable and can be left
		/// unset.
		/// </summary>
		[DataMember(IsRequired = true)]
		[ProtoMember(12, IsRequired = true)]
		public DateTime StartDate { get; set; }

		[DataMember(IsRequired = false)]
		[ProtoMember(13, IsRequired = false)]
		public bool IsAnyGuestsBinded { get; set; }

		[DataMember(IsRequired = false)]
		[ProtoMember(14, IsRequired = false)]
		public DateTime? EndDate { get; set; }

		[DataMember(IsRequired = true)]
		[ProtoMember(15, IsRequired = true)]
		public bool IsActive { get; set; }

		[DataMember(IsRequired = false)]
		[ProtoMember(16, IsRequired = false)]
		public string Creator { get; set; }

		/// <summary>
		/// The counters are plain ints, so a missing value reads as 0 and cannot be told apart from
		/// a real zero.
		/// </summary>
		[DataMember(IsRequired = false)]
		[ProtoMember(17, IsRequired = false)]
		public int WalletPushCount { get; set; }

		[DataMember(IsRequired = false)]
		[ProtoMember(18, IsRequired = false)]
		public int SmsCount { get; set; }

		[DataMember(IsRequired = false)]
		[ProtoMember(19, IsRequired = false)]
		public int WebHookCount { get; set; }

		[DataMember(IsRequired = false)]
		[ProtoMember(20, IsRequired = false)]
		public int EmailsCount { get; set; }

		[DataMember(IsRequired = false)]
		[ProtoMember(21, IsRequired = false)]
		public DateTime WhenCreated { get; set; }

		[DataMember(IsRequired = false)]
		[ProtoMember(22, IsRequired = false)]
		public DateTime? LastEmailDate { get; set; }

		[DataMember(IsRequired = false)]
		[ProtoMember(23, IsRequired = false)]
		public DateTime? LastSmsDate { get; set; }

		[DataMember(IsRequired = false)]
		[ProtoMember(24, IsRequired = false)]
		public DateTime? LastPushDate { get; set; }

		[DataMember(IsRequired = false)]
		[ProtoMember(25, IsRequired = false)]
		public int SubscribersCount { get; set; }

		[DataMember(IsRequired = true)]
		[ProtoMember(26, IsRequired = true)]
		public bool IsReadOnly { get; set; }

		/// <summary>
		/// The schedule fields from here through SendingTime are all nullable, so an unset value
		/// stays null and is not mistaken for 0 or midnight.
		/// </summary>
		[DataMember(IsRequired = false)]
		[ProtoMember(27, IsRequired = false)]
		public RepeatType? RepeatType { get; set; }

		[DataMember(IsRequired = false)]
		[ProtoMember(28, IsRequired = false)]
		public int? DayOfMonth { get; set; }

		[DataMember(IsRequired = false)]
		[ProtoMember(29, IsRequired = false)]
		public DaysOfWeek? DaysOfWeek { get; set; }

		[DataMember(IsRequired = false)]
		[ProtoMember(30, IsRequired = false)]
		public int? DayAnnually { get; set; }

		[DataMember(IsRequired = false)]
		[ProtoMember(31, IsRequired = false)]
		public int? MonthAnnually { get; set; }

		[DataMember(IsRequired = false)]
		[ProtoMember(32, IsRequired = false)]
		public TimeSpan? SendingTime { get; set; }

		[DataMember(IsRequired = false)]
		[ProtoMember(33, IsRequired = false)]
		public int? PreventDuplicatesDaysCount { get; set; }

		[DataMember(IsRequired = false)]
		[ProtoMember(34, IsRequired = false)]
		public int? RelevantForHours { get; set; }

		[DataMember(IsRequired = false)]
		[ProtoMember(35, IsRequired = false)]
		public int? BirthdayShift { get; set; }

		[DataMember(IsRequired = false)]
		[ProtoMember(36, IsRequired = false)]
		public GuestCategoriesSelectType? GuestCategoriesSelectType { get; set; }

		[DataMember(IsRequired = false)]
		[ProtoMember(37, IsRequired = false)]
		public bool? ForGuestsWithoutCategories { get; set; }

		/// <summary>
		/// The backing field starts as an empty list, so a newly constructed instance returns an
		/// empty list rather than null. The setter stores whatever it is given, including null,
		/// without checking.
		/// </summary>
		[DataMember(IsRequired = false)]
		[ProtoMember(38, IsRequired = false)]
		public IList<Guid> SelectedGuestCategoryIds
		{
			get { return selectedGuestCategoryIds; }
			set { selectedGuestCategoryIds = value; }
		}

		private IList<Guid> selectedGuestCategoryIds = new List<Guid>();

		[DataMember(IsRequired = false)]
		[ProtoMember(39, IsRequired = false)]
		public int? LastVisitShiftFrom { get; set; }

		[DataMember(IsRequired = false)]
		[ProtoMember(40, IsRequired = false)]
		public int? LastVisitShiftTo { get; set; }

		[DataMember(IsRequired = false)]
		[ProtoMember(41, IsRequired = false)]
		public SubscriptionConsentType SubscriptionConsentType { get; set; }
	}

	[DataContract]
	[ProtoContract]
	public class MessagesSubscriptionInfo : MessagesSubscription
	{
		/// <summary>
		/// This tag is numbered inside the nested subtype message under tag 100, so it can be 1
		/// alongside the base Id.
		/// </summary>
		[DataMember(IsRequired = false)]
		[ProtoMember(1)]
		public int SubscriberNameAverageLength { get; set; }
	}
}
