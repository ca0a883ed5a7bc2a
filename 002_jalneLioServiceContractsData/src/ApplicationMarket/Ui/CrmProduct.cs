/*
 * Describes a CRM product: CRM and price book ids, name, price, minimum and optional maximum order
 * count, license type and a deleted flag. All members are required in both serializers.
 */
using System;
using System.Runtime.Serialization;
using jalneLio.Common.Enums;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.ApplicationMarket.Ui
{
	[DataContract]
	[ProtoContract]
	public class CrmProduct
	{
		[DataMember(IsRequired = true)]
		[ProtoMember(1, IsRequired = true)]
		public Guid? Id { get; set; }

		[DataMember(IsRequired = true)]
		[ProtoMember(2, IsRequired = true)]
		public Int64 CrmId { get; set; }

		[DataMember(IsRequired = true)]
		[ProtoMember(3, IsRequired = true)]
		public Int64 PriceBookId { get; set; }

		[DataMember(IsRequired = true)]
		[ProtoMember(4, IsRequired = true)]
		public String Name { get; set; }

		/// <summary>
		/// Price and counts are decimal, so money and fractional quantities pass without
		/// floating-point rounding.
		/// </summary>
		[DataMember(IsRequired = true)]
		[ProtoMember(5, IsRequired = true)]
		public Decimal Price { get; set; }

		[DataMember(IsRequired = true)]
		[ProtoMember(6, IsRequired = true)]
		public Decimal MinOrderCount { get; set; }

		/// <summary>
		/// The only nullable count; being required, it must still be present even when null.
		/// </summary>
		[DataMember(IsRequired = true)]
		[ProtoMember(7, IsRequired = true)]
		public Decimal? MaxOrderCount { get; set; }

		/// <summary>
		/// protobuf-net writes the license type by number, so its values must stay stable.
		/// </summary>
		[DataMember(IsRequired = true)]
		[ProtoMember(8, IsRequired = true)]
		public ProductLicenseType LicenseType { get; set; }

		[DataMember(IsRequired = true)]
		[ProtoMember(9, IsRequired = true)]
		public Boolean IsDeleted { get; set; }
	}
}
