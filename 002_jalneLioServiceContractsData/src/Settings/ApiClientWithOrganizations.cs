/*
 * API client record for listings, serialized as a data contract and with protobuf. It combines the
 * client's identity, its organizations as one string, and both raw and localized type and state
 * values. Id, UserName, StringKey and ApiClientTypeLocalized are required in both serializers, so
 * a message lacking any of them fails to deserialize.
 */
namespace jalneLio.Service.Contracts.Data.Settings
{
	using System;
	using System.Runtime.Serialization;

	using jalneLio.Common.Enums;

	using ProtoBuf;

	[DataContract, ProtoContract]
	public sealed class ApiClientWithOrganizations
	{
		[DataMember(IsRequired = true), ProtoMember(1, IsRequired = true)]
		public Guid Id
		{
			get; set;
		}

		[DataMember(IsRequired = true), ProtoMember(2, IsRequired = true)]
		public string UserName
		{
			get; set;
		}

		/// <summary>
		/// StringKey is required here but optional in ApiClientLoginEntry. The two classes also
		/// number their shared members differently: Licenses is tag 6 there and 13 here, so one
		/// cannot be read as the other on the protobuf wire.
		/// </summary>
		[DataMember(IsRequired = true), ProtoMember(3, IsRequired = true)]
		public string StringKey
		{
			get; set;
		}

		[DataMember(IsRequired = false), ProtoMember(4)]
		public string Organizations
		{
			get; set;
		}

		[DataMember(IsRequired = false), ProtoMember(5)]
		public string Comment
		{
			get; set;
		}

		[DataMember(IsRequired = false), ProtoMember(6)]
		public string ApplicationName
		{
			get; set;
		}

		[DataMember(IsRequired = false), ProtoMember(7)]
		public string OwnerName
		{
			get; set;
		}

		[DataMember(IsRequired = false), ProtoMember(8)]
		public ApiClientType ApiClientType
		{
			get; set;
		}

		[DataMember(IsRequired = true), ProtoMember(9, IsRequired = true)]
		public string ApiClientTypeLocalized
		{
			get; set;
		}

		[DataMember(IsRequired = false), ProtoMember(10)]
		public ApiClientState ApiClientState
		{
			get; set;
		}

		[DataMember(IsRequired = false), ProtoMember(11)]
		public string ApiClientStateLocalized
		{
			get; set;
		}

		[DataMember(IsRequired = false), ProtoMember(12)]
		public string BlockReason
		{
			get; set;
		}

		[DataMember(IsRequired = false), ProtoMember(13)]
		public string Licenses
		{
			get;
			set;
		}

		[DataMember(IsRequired = false), ProtoMember(14)]
		public short? CompanyId
		{
			get; set;
		}

		[DataMember(IsRequired = false), ProtoMember(15)]
		public string DisplayName
		{
			get; set;
		}
	}
}
