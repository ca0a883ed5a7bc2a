/*
 * Holds a guest category as a plain record that travels through the data-contract serializer,
 * under the lower-camel names set in each DataMember, and through protobuf, under tags 1 to 7.
 * Every field is flagged required in both formats. Apart from the properties, only ToString has
 * behavior.
 */
using System;
using System.Runtime.Serialization;

using ProtoBuf;

namespace jalneLio.Service.Contracts.Data
{
	[DataContract]
	[ProtoContract]
	public class GuestCategory
	{
		/// <summary>
		/// Protobuf tags identify fields on the wire, so renumbering one breaks reading data
		/// written under the old tag.
		/// </summary>
		[DataMember(IsRequired = true, Name = "id")]
		[ProtoMember(1, IsRequired = true)]
		public Guid Id { get; set; }

		[DataMember(IsRequired = true, Name = "name")]
		[ProtoMember(2, IsRequired = true)]
		public string Name { get; set; }

		[DataMember(IsRequired = true, Name = "isActive")]
		[ProtoMember(3, IsRequired = true)]
		public bool IsActive { get; set; }

		[DataMember(IsRequired = true, Name = "isDefaultForNewGuests")]
		[ProtoMember(4, IsRequired = true)]
		public bool IsDefaultForNewGuests { get; set; }

		[DataMember(IsRequired = true, Name = "isDeleted")]
		[ProtoMember(5, IsRequired = true)]
		public bool IsDeleted { get; set; }

		[DataMember(IsRequired = true, Name = "source")]
		[ProtoMember(6, IsRequired = true)]
		public GuestCategorySource Source { get; set; }

		[DataMember(IsRequired = true, Name = "isRank")]
		[ProtoMember(7, IsRequired = true)]
		public bool IsRank { get; set; }

		public override string ToString() =>
			
			string.Format(
				"Id:{0}, Name:{1}, IsActive:{2}, IsDeleted:{3}, IsDefaultForNewGuests:{4}, Source:{5}",
				Id,
				Name,
				IsActive,
				IsDeleted,
				IsDefaultForNewGuests,
				Source);
	}
}
