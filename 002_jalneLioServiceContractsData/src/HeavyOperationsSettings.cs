/*
 * Bundles on/off switches plus one string of excluded organization ids, serialized as a data
 * contract and with protobuf tags 1 to 16. Every member is optional in both formats, so a field
 * absent from the input keeps its default: false for the flags and null for the string.
 * Implementing IBlockedNotificationFlags lets it be passed wherever that interface is expected.
 */
using System.Runtime.Serialization;

using jalneLio.Common;

using JetBrains.Annotations;

using ProtoBuf;

namespace jalneLio.Service.Contracts.Data
{
	[DataContract]
	[ProtoContract]
	public class HeavyOperationsSettings : IBlockedNotificationFlags
	{
		/// <summary>
		/// UsedImplicitly tells code analysis the setter is called through reflection, such as by
		/// the serializers, so it is not reported as unused.
		/// </summary>
		[DataMember(IsRequired = false)]
		[ProtoMember(1)]
		public bool ExchangeGuests { get; [UsedImplicitly] set; }

		[DataMember(IsRequired = false)]
		[ProtoMember(2)]
		public bool ExchangeNomenclature { get; [UsedImplicitly] set; }

		[DataMember(IsRequired = false)]
		[ProtoMember(3)]
		public bool ShowGuests { get; [UsedImplicitly] set; }

		[DataMember(IsRequired = false)]
		[ProtoMember(4)]
		public bool ShowTransactions { get; [UsedImplicitly] set; }

		[DataMember(IsRequired = false)]
		[ProtoMember(5)]
		public bool ShowEvents { get; [UsedImplicitly] set; }

		[DataMember(IsRequired = false)]
		[ProtoMember(6)]
		public bool ShowReports { get; [UsedImplicitly] set; }

		[DataMember(IsRequired = false)]
		[ProtoMember(7)]
		public bool UploadReportsToExternalStorage { get; [UsedImplicitly] set; }

		[DataMember(IsRequired = false)]
		[ProtoMember(8)]
		public string ExcludedOrganizationIds { get; [UsedImplicitly] set; }

		[DataMember(IsRequired = false)]
		[ProtoMember(9)]
		public bool ExchangeCities { get; set; }

		/// <summary>
		/// The Blocked* flags split blocking into push overall, SMS overall, and SMS per kind:
		/// other, API, transaction, subscription and delivery.
		/// </summary>
		[DataMember(IsRequired = false)]
		[ProtoMember(10)]
		public bool BlockedPushNotificationsAll { get; set; }

		[DataMember(IsRequired = false)]
		[ProtoMember(11)]
		public bool BlockedSmsNotificationsAll { get; set; }

		[DataMember(IsRequired = false)]
		[ProtoMember(12)]
		public bool BlockedSmsNotificationsOther { get; set; }

		[DataMember(IsRequired = false)]
		[ProtoMember(13)]
		public bool BlockedSmsNotificationsApi { get; set; }

		[DataMember(IsRequired = false)]
		[ProtoMember(14)]
		public bool BlockedSmsNotificationsTransaction { get; set; }

		[DataMember(IsRequired = false)]
		[ProtoMember(15)]
		public bool BlockedSmsNotificationsSubscription { get; set; }

		[DataMember(IsRequired = false)]
		[ProtoMember(16)]
		public bool BlockedSmsNotificationsDelivery { get; set; }
	}
}
