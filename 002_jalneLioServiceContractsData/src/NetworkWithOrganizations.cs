/*
 * Bundles a Network with its list of Organization records, which starts empty, and a pattern
 * organization id; all three are required in both data-contract and protobuf form. Network carries
 * its own PatternOrganizationId as well.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using ProtoBuf;

namespace jalneLio.Service.Contracts.Data
{
	[DataContract]
	[ProtoContract]
	public sealed class NetworkWithOrganizations
	{
		[DataMember(IsRequired = true)]
		[ProtoMember(1, IsRequired = true)]
		public Network Network { get; set; }

		[DataMember(IsRequired = true)]
		[ProtoMember(2, IsRequired = true)]
		public IList<Organization> Organizations { get; set; } = new List<Organization>();

		[DataMember(IsRequired = true)]
		[ProtoMember(3, IsRequired = true)]
		public Guid PatternOrganizationId { get; set; }
	}
}
