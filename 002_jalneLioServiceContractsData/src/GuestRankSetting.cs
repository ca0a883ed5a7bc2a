/*
 * Carries one guest rank's name, percent and minimal sum as required members, while the rank id
 * may be left out.
 */
using System;
using System.Runtime.Serialization;

namespace jalneLio.Service.Contracts.Data
{
	[DataContract]
	public class GuestRankSetting
	{
		[DataMember(Name = "rankId", IsRequired = false)]
		public Guid RankId { get; set; }

		[DataMember(Name = "rankName", IsRequired = true)]
		public string RankName { get; set; }

		[DataMember(Name = "percent", IsRequired = true)]
		public decimal Percent { get; set; }

		[DataMember(Name = "minimalSum", IsRequired = true)]
		public decimal MinimalSum { get; set; }
	}
}
