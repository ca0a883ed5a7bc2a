/*
 * Groups the notification settings of every action under one binding, identified by binding id and
 * section.
 */
using System;
using jalneLio.Common.Enums;
using System.Runtime.Serialization;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.MarketingCampaign
{
	[DataContract, ProtoContract]
	public class BindingNotificationsSettings
	{
		[DataMember(IsRequired = true), ProtoMember(1, IsRequired = true)]
		public Guid BindingId { get; set; }
		[DataMember(IsRequired = true), ProtoMember(2, IsRequired = true)]
		public ActionConditionSection Section { get; set; }
		/// <summary>
		/// Starts as an empty array, so Actions can be iterated without a null check even if it is
		/// never assigned.
		/// </summary>
		[DataMember(IsRequired = true), ProtoMember(3, IsRequired = true)]
		public ActionNotificationsSettings[] Actions { get; set; } = Array.Empty<ActionNotificationsSettings>();
	}
}
