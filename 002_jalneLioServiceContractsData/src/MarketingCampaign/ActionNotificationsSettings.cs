/*
 * Carries the notification options for one marketing campaign action, readable by both the
 * DataContract serializer and protobuf-net. The action's id, name and type name are required
 * members. The flags, notification type and webhook endpoint id are optional and nullable, so each
 * can stay null and be told apart from an explicit false.
 */
using System;
using jalneLio.Common.Enums;
using System.Runtime.Serialization;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.MarketingCampaign
{
	[DataContract, ProtoContract]
	public class ActionNotificationsSettings
	{
		[DataMember(IsRequired = true), ProtoMember(1, IsRequired = true)]
		public Guid ActionId { get; set; }
		[DataMember(IsRequired = true), ProtoMember(2, IsRequired = true)]
		public string ActionName { get; set; }
		[DataMember(IsRequired = true), ProtoMember(3, IsRequired = true)]
		public string TypeName { get; set; }

		/// <summary>
		/// Nullable, so an unset flag is sent as absent instead of as false.
		/// </summary>
		[DataMember(IsRequired = false), ProtoMember(4, IsRequired = false)]
		public bool? ForceSendSms { get; set; }
		[DataMember(IsRequired = false), ProtoMember(5, IsRequired = false)]
		public bool? UseCustomNotification { get; set; }
		[DataMember(IsRequired = false), ProtoMember(6, IsRequired = false)]
		public WalletNotificationType? WalletNotificationType { get; set; }

		[DataMember(IsRequired = false), ProtoMember(7, IsRequired = false)]
		public bool? ForceSendWebHook { get; set; }
		[DataMember(IsRequired = false), ProtoMember(8, IsRequired = false)]
		public bool? IsSendWebHook { get; set; }
		[DataMember(IsRequired = false), ProtoMember(9, IsRequired = false)]
		public Guid? WebHookEndpointId { get; set; }
	}
}
