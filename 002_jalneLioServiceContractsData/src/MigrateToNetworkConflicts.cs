/*
 * Gathers five conflict lists: track conflicts, anonymous track conflicts, and certificate
 * numbers, counteragents and custom counters as strings. Each list starts empty, and
 * ConflictsCount sums their sizes.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

using ProtoBuf;

namespace jalneLio.Service.Contracts.Data
{
	[DataContract]
	[ProtoContract]
	public class MigrateToNetworkConflicts
	{
		[DataMember(IsRequired = true)]
		[ProtoMember(1, IsRequired = true)]
		public IList<GuestTrackConflict> GuestTrackConflicts { get; set; } = new List<GuestTrackConflict>(0);


		[DataMember(IsRequired = false)]
		[ProtoMember(2, IsRequired = true)]
		public IList<AnonymousGuestTrackConflict> AnonymousGuestTrackConflicts { get; set; } = new List<AnonymousGuestTrackConflict>(0);


		[DataMember(IsRequired = true)]
		[ProtoMember(3, IsRequired = true)]
		public IList<string> CertificateNumberConflicts { get; set; } = new List<string>(0);


		[DataMember(IsRequired = true)]
		[ProtoMember(4, IsRequired = true)]
		public IList<string> CounteragentConflicts { get; set; } = new List<string>(0);

		[DataMember(IsRequired = false)]
		[ProtoMember(5, IsRequired = true)]
		public IList<string> CustomCounterConflicts { get; set; } = new List<string>(0);

		/// <summary>
		/// Only the anonymous and custom-counter lists are guarded against null, so the other three
		/// must be non-null or the getter throws. For example, 2 track, null anonymous, 1
		/// certificate, 0 counteragent and 3 custom give 6.
		/// </summary>
		[ProtoIgnore]
		public int ConflictsCount => GuestTrackConflicts.Count
									 + (AnonymousGuestTrackConflicts?.Count ?? 0)
									 + (CustomCounterConflicts?.Count ?? 0)
									 + CounteragentConflicts.Count
									 + CertificateNumberConflicts.Count;
	}
}
