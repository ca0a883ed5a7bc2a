/*
 * Custom counter definition serialized two ways. Plain members go to both serializers. The two
 * dates reach protobuf through private GrpcDateTime fields, and the data-contract serializer
 * through DateTime properties that convert on each access.
 */
namespace jalneLio.Service.Contracts.Data.Settings
{
	using System;
	using System.Runtime.Serialization;

	using jalneLio.Common.Enums;
	using Service.Contracts.CommonGrpc.Data;

	using ProtoBuf;

	[DataContract, ProtoContract]
	public class CustomCounterSettings
	{
		[DataMember, ProtoMember(1)]
		public Guid Id { get; set; }

		[DataMember, ProtoMember(2)]
		public short CompanyId { get; set; }

		[DataMember, ProtoMember(3)]
		public CounterPeriod Period { get; set; }

		[DataMember, ProtoMember(4)]
		public CounterReadiness Readiness { get; set; }

		[DataMember, ProtoMember(5)]
		public int Value { get; set; }

		[DataMember, ProtoMember(6)]
		public CustomCounterType CounterType { get; set; }

		[IgnoreDataMember, ProtoMember(7, IsRequired = true)]
		private GrpcDateTime whenCreated;

		[DataMember]
		[ProtoIgnore]
		public DateTime WhenCreated
		{
			// A null field reads as default(DateTime), so an unset creation date shows up as
			// DateTime.MinValue rather than null.
			get => this.whenCreated?.ToDateTime() ?? default;
			// The setter relies on an implicit conversion from DateTime to GrpcDateTime.
			set => this.whenCreated = value;
		}

		[IgnoreDataMember, ProtoMember(8)]
		private GrpcDateTime lastModified;

		[DataMember]
		[ProtoIgnore]
		public DateTime? LastModified
		{
			get => this.lastModified?.ToDateTime();
			set => this.lastModified = value;
		}
	}
}
