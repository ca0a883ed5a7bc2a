/*
 * Public view of a marketing campaign, exchanged through both DataContract and protobuf
 * serialization. Most members map one to one. The period dates are an exception: they are stored
 * in private GrpcDateTime fields that only protobuf serializes, while the DataContract serializer
 * sees only the DateTime properties that wrap them. Each serializer therefore reads a different
 * member for the same value.
 */
using System;
using jalneLio.Common.Enums;
using System.Runtime.Serialization;
using jalneLio.Service.Contracts.CommonGrpc.Data;
using jalneLio.Service.Contracts.Front.Data;
using ProtoBuf;


namespace jalneLio.Service.Contracts.Data.MarketingCampaign
{
	/// <remarks>
	/// Класс должен быть согласован с objects.dbml и содержит только публичные аспекты
	/// </remarks>
	[DataContract, ProtoContract]
	public class MarketingCampaign
	{
		[DataMember(IsRequired = true), ProtoMember(1, IsRequired = true)]
		public Guid Id { get; set; }

		[DataMember(IsRequired = true), ProtoMember(2, IsRequired = true)]
		public bool CanHoldMoney { get; set; }

		[DataMember(IsRequired = true), ProtoMember(3, IsRequired = true)]
		public string Name { get; set; }

		[DataMember(IsRequired = true), ProtoMember(4, IsRequired = true)]
		public bool IsActive { get; set; }

		[DataMember(IsRequired = true), ProtoMember(5, IsRequired = true)]
		public bool IsActiveByDates { get; set; }

		[DataMember(IsRequired = true), ProtoMember(6, IsRequired = true)]
		public string Description { get; set; }

		/// <summary>
		/// Backing store for PeriodFrom; protobuf writes it as member 7, and DataContract ignores
		/// it.
		/// </summary>
		[IgnoreDataMember, ProtoMember(7)]
		private GrpcDateTime periodFrom;

		[DataMember(IsRequired = true), ProtoIgnore]
		public DateTime PeriodFrom
		{
			// A null backing field yields default(DateTime), so an unset start reads back as
			// DateTime.MinValue, not null.
			get => periodFrom?.ToDateTime() ?? default;
			set => periodFrom = (GrpcDateTime)value;
		}

		[IgnoreDataMember, ProtoMember(8)]
		private GrpcDateTime periodTo;

		/// <summary>
		/// Unlike PeriodFrom, null is kept in both directions: assigning null clears the backing
		/// field, and an empty field reads back as null.
		/// </summary>
		[DataMember(IsRequired = true), ProtoIgnore]
		public DateTime? PeriodTo
		{
			get => periodTo?.ToDateTime();
			set => periodTo = value.HasValue ? (GrpcDateTime)value.Value : null;
		}

		[DataMember(IsRequired = false), ProtoMember(9, IsRequired = false)]
		public Guid? OriginNetworkId { get; set; }

		[DataMember(IsRequired = false), ProtoMember(10, IsRequired = false)]
		public Guid? OriginOrganizationId { get; set; }

		[DataMember(IsRequired = false), ProtoMember(11, IsRequired = false)]
		public string DescriptionForUsers { get; set; }

		[DataMember(IsRequired = false), ProtoMember(12, IsRequired = false)]
		public string NameForUser { get; set; }

		[DataMember(IsRequired = false), ProtoMember(13, IsRequired = false)]
		public string NameForUserText { get; set; }

		[DataMember(IsRequired = false), ProtoMember(14, IsRequired = false)]
		public string NameForUserHtml { get; set; }

		[DataMember(IsRequired = false), ProtoMember(15, IsRequired = false)]
		public string ImageUrl { get; set; }

		/// <summary>
		/// Дополнительные сведения для braratro.web
		/// </summary>
		[DataMember(IsRequired = false), ProtoMember(16, IsRequired = false)]
		public BraratroWebPromotionType BraratroWebPromotionType { get; set; }
	}
}
