/*
 * Models a coupon series in a light form and in a full form that adds its coupons. ProtoInclude
 * nests the derived fields under field 100, so CouponSeriesInfo can reuse member number 1 without
 * clashing. KnownType lets DataContract deserialize the full form where the light type is
 * declared.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using jalneLio.Service.Contracts.CommonGrpc.Data;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.Coupons
{
	/// <summary> Информация о серии купонов </summary>
	[ProtoContract]
	[KnownType(typeof(CouponSeriesInfo))]
	[DataContract(Name = "couponSeriesInfoLight")]
	[ProtoInclude(100, typeof(CouponSeriesInfo))]
	public class CouponSeriesInfoLight
	{
		/// <summary> Id </summary>
		[ProtoMember(1)]
		[DataMember(IsRequired = true)]
		public Guid Id { get; set; }

		/// <summary> Наименование </summary>
		[ProtoMember(2)]
		[DataMember(IsRequired = true)]
		public string Name { get; set; }

		/// <summary> Время создания </summary>
		[ProtoMember(3, IsRequired = true)]
		[IgnoreDataMember]
		private GrpcDateTime whenCreated;
		
		[ProtoIgnore]
		[DataMember(IsRequired = true)]
		public DateTime WhenCreated
		{
			// An unset wrapper reads as default(DateTime) instead of failing.
			get => whenCreated?.ToDateTime() ?? default;
			set => whenCreated = value;
		}

		/// <summary> Флаг активности </summary>
		[ProtoMember(4)]
		[DataMember]
		public bool IsActive { get; set; }
	}

	[ProtoContract]
	[DataContract(Name = "couponSeriesInfo")]
	public class CouponSeriesInfo : CouponSeriesInfoLight
	{
		/// <summary>
		/// Starts as an empty list when the object is constructed.
		/// </summary>
		[ProtoMember(1, IsRequired = true)]
		[DataMember(IsRequired = true)]
		public IList<CouponInfo> Coupons { get; set; } = new List<CouponInfo>();
	}
}
