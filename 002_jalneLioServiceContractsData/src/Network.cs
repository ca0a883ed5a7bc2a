/*
 * Describes a network: its id, name, external id, pattern organization, optional CrmId, company
 * id, transition status and two boolean switches, serialized as a data contract and with protobuf
 * tags 1 to 9. CrmId is the only optional member; the rest are required in both formats, and the
 * class is sealed.
 */
using System;
using System.Runtime.Serialization;

using jalneLio.Common.Enums;

using ProtoBuf;

namespace jalneLio.Service.Contracts.Data
{
	[DataContract]
	[ProtoContract]
	public sealed class Network
	{
		[DataMember(IsRequired = true)]
		[ProtoMember(1, IsRequired = true)]
		public Guid Id { get; set; }

		[DataMember(IsRequired = true)]
		[ProtoMember(2, IsRequired = true)]
		public string Name { get; set; }

		[DataMember(IsRequired = true)]
		[ProtoMember(3, IsRequired = true)]
		public string ExternalId { get; set; }

		[DataMember(IsRequired = true)]
		[ProtoMember(4, IsRequired = true)]
		public Guid PatternOrganizationId { get; set; }

		[DataMember(IsRequired = false)]
		[ProtoMember(5, IsRequired = false)]
		public string CrmId { get; set; }

		[DataMember(IsRequired = true)]
		[ProtoMember(6, IsRequired = true)]
		public bool ForcedSyncForAddedOrganizations { get; set; }

		[DataMember(IsRequired = true)]
		[ProtoMember(7, IsRequired = true)]
		public TransitionStatus TransitionStatus { get; set; }

		/// <summary>
		/// Short, matching the CompanyId type in IdAndCompanyId.
		/// </summary>
		[DataMember(IsRequired = true)]
		[ProtoMember(8, IsRequired = true)]
		public short CompanyId { get; set; }

		[DataMember(IsRequired = true)]
		[ProtoMember(9, IsRequired = true)]
		public bool RequestNewGuestsDataFromMainOnRegistration { get; set; }
	}
}
