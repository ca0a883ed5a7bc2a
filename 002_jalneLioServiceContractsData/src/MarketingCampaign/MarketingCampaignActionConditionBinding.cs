/*
 * Binds a list of actions and a list of conditions to one campaign, together with a priority, a
 * stop flag and a section. A private parameterless constructor serves deserializers, while the
 * public constructor assigns a fresh id, so application code cannot create a binding without one.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.MarketingCampaign
{
	/// <remarks>
	/// Класс должен быть согласован с objects.dbml и содержит только публичные аспекты
	/// </remarks>
	[DataContract, ProtoContract]
	public class MarketingCampaignActionConditionBinding
	{
		/// <summary>
		/// Unlike the other scalar members, Id is optional on the wire; a payload without it leaves
		/// Guid.Empty, because the private constructor sets nothing.
		/// </summary>
		[DataMember(IsRequired = false), ProtoMember(1, IsRequired = false)]
		public Guid Id { get; set; }

		[DataMember(IsRequired = true), ProtoMember(2, IsRequired = true)]
		public Guid MarketingCampaignId { get; set; }

		[DataMember(IsRequired = true), ProtoMember(3, IsRequired = true)]
		public int Priority { get; set; }

		[DataMember(IsRequired = true), ProtoMember(4, IsRequired = true)]
		public bool StopFurtherExecution { get; set; }

		[DataMember(IsRequired = true), ProtoMember(5, IsRequired = true)]
		public List<MarketingCampaignAction> Actions { get; set; } = new List<MarketingCampaignAction>();

		[DataMember(IsRequired = true), ProtoMember(6, IsRequired = true)]
		public List<MarketingCampaignActionCondition> Conditions { get; set; } = new List<MarketingCampaignActionCondition>();

		[DataMember(IsRequired = false), ProtoMember(7, IsRequired = false)]
		public ActionConditionSection Section { get; set; }


		private MarketingCampaignActionConditionBinding() {}

		public MarketingCampaignActionConditionBinding(Guid marketingCampaignId)
		{
			// Each call produces a new random id, so two bindings created for the same campaign
			// never share one.
			Id = Guid.NewGuid();
			MarketingCampaignId = marketingCampaignId;
		}
	}
}
