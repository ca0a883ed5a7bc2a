/*
 * One named in-memory push queue with its count and detail nodes. The detail list starts empty
 * rather than null, and the protobuf contract marks it as required.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.Push.State
{
	/// <summary>
	/// Очередь, хранящаяся в памяти (занимаемое количество + подробности).
	/// </summary>
	[DataContract]
	[ProtoContract]
	public class PushInMemoryState
	{
		[DataMember(Name = "name", IsRequired = true)]
		[ProtoMember(1)]
		public string Name { get; set; }

		/// <summary>
		/// Reported as the amount the queue occupies.
		/// </summary>
		[DataMember(Name = "count", IsRequired = true)]
		[ProtoMember(2)]
		public int Count { get; set; }

		[DataMember(Name = "details")]
		[ProtoMember(3, IsRequired = true)]
		public List<PushQueueStateDetails> Details { get; set; } = new List<PushQueueStateDetails>();
	}
}
