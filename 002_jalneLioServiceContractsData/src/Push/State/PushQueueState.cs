/*
 * Combines the two in-memory queues, one for batch and one for single requests, with the database
 * requests into a single state snapshot.
 */
using System.Runtime.Serialization;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.Push.State
{
	/// <summary>
	/// Состояние pushом (агрегирующий объект по всем очередям).
	/// </summary>
	[DataContract]
	[ProtoContract]
	public class PushQueueState
	{
		/// <summary>
		/// Protobuf tags 1 to 3 are fixed; changing them breaks existing readers.
		/// </summary>
		[DataMember]
		[ProtoMember(1)]
		public PushInMemoryState InMemoryBatchRequests { get; set; }

		[DataMember]
		[ProtoMember(2)]
		public PushInMemoryState InMemorySingleRequests { get; set; }

		[DataMember]
		[ProtoMember(3)]
		public PushDbStateState DbRequests { get; set; }
	}
}
