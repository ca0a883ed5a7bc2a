/*
 * Describes one product in the application market: id, name, description, logo URL, deleted, free
 * and hide-price flags, and two 64-bit CRM references. Every member is required in both
 * serializers, and all setters are public.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.ApplicationMarket.Ui
{
	[DataContract]
	[ProtoContract]
	public class AppMarketProduct
	{
		/// <summary>
		/// Nullable yet required: the member must appear but may be null.
		/// </summary>
		[DataMember(IsRequired = true)]
		[ProtoMember(1, IsRequired = true)]
		public Guid? Id { get; set; }

		[DataMember(IsRequired = true)]
		[ProtoMember(2, IsRequired = true)]
		public String Name { get; set; }

		/// <summary>
		/// Virtual, so a subclass can supply its own description.
		/// </summary>
		[DataMember(IsRequired = true)]
		[ProtoMember(3, IsRequired = true)]
		public virtual string Description { get; set; }

		[DataMember(IsRequired = true)]
		[ProtoMember(4, IsRequired = true)]
		public string LogoUrl { get; set; }

		[DataMember(IsRequired = true)]
		[ProtoMember(5, IsRequired = true)]
		public Boolean IsDeleted { get; set; }

		/// <summary>
		/// Plain Int64 rather than nullable, so an unset reference reads as zero.
		/// </summary>
		[DataMember(IsRequired = true)]
		[ProtoMember(6, IsRequired = true)]
		public Int64 CrmProductId { get; set; }

		[DataMember(IsRequired = true)]
		[ProtoMember(7, IsRequired = true)]
		public Int64 CrmPriceBookId { get; set; }

		[DataMember(IsRequired = true)]
		[ProtoMember(8, IsRequired = true)]
		public Boolean IsFree { get; set; }

		/// <summary>
		/// Only a flag; nothing in this class hides or changes the price.
		/// </summary>
		[DataMember(IsRequired = true)]
		[ProtoMember(9, IsRequired = true)]
		public Boolean HidePrice { get; set; }
	}
}
