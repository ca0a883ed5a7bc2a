/*
 * Carries one boolean setting in Value for one organization or network identifier, under protobuf
 * tags 1 and 2. Unlike the card mask requests, its setters are public.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.Card
{
	[DataContract]
	[ProtoContract]
	public class SaveAllowOnlyMatchingGuestsAuthorizationRequest
	{
		public SaveAllowOnlyMatchingGuestsAuthorizationRequest()
		{ }

		public SaveAllowOnlyMatchingGuestsAuthorizationRequest(
			Guid organizationOrNetworkId,
			bool value)
		{
			OrganizationOrNetworkId = organizationOrNetworkId;
			Value = value;
		}

		[ProtoMember(1, IsRequired = true)]
		[DataMember(IsRequired = true)]
		public Guid OrganizationOrNetworkId { get; set; }

		[ProtoMember(2, IsRequired = true)]
		[DataMember(IsRequired = true)]
		public bool Value { get; set; }
	}
}
