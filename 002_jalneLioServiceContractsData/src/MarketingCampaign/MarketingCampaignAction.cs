/*
 * Serializable record of one action attached to a campaign binding: its id, optional binding id,
 * type name, settings string, description, name and section.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.MarketingCampaign
{
	[DataContract, ProtoContract]
	public class MarketingCampaignAction
	{
		[DataMember(IsRequired = true), ProtoMember(1, IsRequired = true)]
		public Guid Id { get; set; }

		[DataMember(IsRequired = true), ProtoMember(2, IsRequired = true)]
		public Guid? BindingId { get; set; }

		[DataMember(IsRequired = true), ProtoMember(3, IsRequired = true)]
		public string TypeName { get; set; }

		[DataMember(IsRequired = true), ProtoMember(4, IsRequired = true)]
		public string Settings { get; set; }

		[DataMember(IsRequired = true), ProtoMember(5, IsRequired = true)]
		public string Description { get; set; }

		[DataMember(IsRequired = false), ProtoMember(6, IsRequired = false)]
		public string Name { get; set; }

		[DataMember(IsRequired = false), ProtoMember(7, IsRequired = false)]
		public ActionConditionSection Section { get; set; }

		/// <summary>
		/// In DataContract output this member is named anyWarnings, in lower camel case, while its
		/// protobuf tag stays 8.
		/// </summary>
		[DataMember(Name = "anyWarnings", IsRequired = false), ProtoMember(8, IsRequired = false)]
		public bool AnyWarnings { get; set; }
	}
}
