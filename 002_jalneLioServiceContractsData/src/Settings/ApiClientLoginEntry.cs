/*
 * Login record for an API client, serialized both as a data contract and with protobuf. Only
 * UserName is required. The ProtoMember numbers are the wire tags, so renumbering them breaks
 * reading data written earlier.
 */
namespace jalneLio.Service.Contracts.Data.Settings
{
	using System;
	using System.Runtime.Serialization;
	using jalneLio.Common.Enums;
	using ProtoBuf;

	[DataContract, ProtoContract]
	public sealed class ApiClientLoginEntry
	{
		/// <summary>
		/// Id is required in ApiClientWithOrganizations but optional here, so an entry can be sent
		/// without an Id set.
		/// </summary>
		[DataMember(IsRequired = false), ProtoMember(1)]
		public Guid Id
		{
			get; set;
		}

		[DataMember(IsRequired = true), ProtoMember(2, IsRequired = true)]
		public string UserName
		{
			get;
			set;
		}

		[DataMember(IsRequired = false), ProtoMember(3)]
		public string StringKey
		{
			get;
			set;
		}

		[DataMember(IsRequired = false), ProtoMember(4)]
		public string Password
		{
			get; set;
		}

		[DataMember(IsRequired = false), ProtoMember(5)]
		public string Comment
		{
			get; set;
		}

		[DataMember(IsRequired = false), ProtoMember(6)]
		public string Licenses
		{
			get; set;
		}

		[DataMember(IsRequired = false), ProtoMember(7)]
		public ApiClientType ApiClientTypeSelected
		{
			get; set;
		}

		[DataMember(IsRequired = false), ProtoMember(8)]
		public ApiClientState ApiClientState
		{
			get; set;
		}

		[DataMember(IsRequired = false), ProtoMember(9)]
		public string BlockReason
		{
			get; set;
		}

		/// <summary>
		/// CompanyId is nullable, so an entry can carry no company at all rather than the value
		/// zero.
		/// </summary>
		[DataMember(IsRequired = false), ProtoMember(10)]
		public short? CompanyId
		{
			get; set;
		}

		[DataMember(IsRequired = false), ProtoMember(11)]
		public string DisplayName
		{
			get; set;
		}
	}
}
