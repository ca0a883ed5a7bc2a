/*
 * Recursive tree node: a name, a count and optional child nodes of the same type. Unlike the
 * parent states, Details has no initializer.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.Push.State
{
	/// <summary>
	/// Узел очереди (занимаемое количество + подробности).
	/// </summary>
	[DataContract]
	[ProtoContract]
	public class PushQueueStateDetails
	{
		[DataMember(Name = "name", IsRequired = true)]
		[ProtoMember(1)]
		public string Name { get; set; }

		[DataMember(Name = "count", IsRequired = true)]
		[ProtoMember(2)]
		public int Count { get; set; }

		/// <summary>
		/// Null on a new node unless it is set, so code that walks the tree must check it before
		/// use.
		/// </summary>
		[DataMember(Name = "details")]
		[ProtoMember(3)]
		public List<PushQueueStateDetails> Details { get; set; }
	}
}
