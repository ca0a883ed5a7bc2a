/*
 * Database part of the push queue state: a total count and a list of detail nodes. The list starts
 * empty, so a new instance never has null Details.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.Push.State
{
	/// <summary>
	/// Состояние базы данных по pushам (занимаемое количество + подробности).
	/// </summary>
	[DataContract]
	[ProtoContract]
	public class PushDbStateState
	{
		/// <summary>
		/// Required in the DataContract form, so it is always written out, even when zero.
		/// </summary>
		[DataMember(Name = "count", IsRequired = true)]
		[ProtoMember(1)]
		public int Count { get; set; }

		[DataMember(Name = "details")]
		[ProtoMember(2, IsRequired = true)]
		public List<PushQueueStateDetails> Details { get; set; } = new List<PushQueueStateDetails>();
	}
}
