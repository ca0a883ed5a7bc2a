/*
 * Describes a single coupon for protobuf and DataContract transport: its id, its number,
 * activation and deletion flags, and whether it may be used only once.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.Coupons
{
	/// <summary> Информация о купоне </summary>
	[ProtoContract]
	[DataContract]
	public class CouponInfo
	{
#pragma warning disable CS8618 // Non-nullable field must contain a non-null value when exiting constructor. Consider declaring as nullable.
		/// <summary>
		/// Private parameterless constructor used by serializers; properties stay unset until
		/// deserialization fills them.
		/// </summary>
		private CouponInfo() { }
#pragma warning restore CS8618 // Non-nullable field must contain a non-null value when exiting constructor. Consider declaring as nullable.

		public CouponInfo(Guid id, string number, bool isActivated, bool isDeleted, bool reusable)
		{
			Id = id;
			Number = number;
			IsActivated = isActivated;
			IsDeleted = isDeleted;
			// The constructor takes reusability and stores its inverse, so reusable true gives
			// OneUse false and reusable false gives OneUse true. Callers that set OneUse directly
			// must follow this inverted meaning.
			OneUse = !reusable;
		}

		/// <summary> Id </summary>
		[ProtoMember(1, IsRequired = true)]
		[DataMember(IsRequired = true)]
		public Guid Id { get; set; }

		/// <summary> Номер </summary>
		[ProtoMember(2, IsRequired = true)]
		[DataMember(IsRequired = true)]
		public string Number { get; set; }

		/// <summary> Флаг активации </summary>
		[ProtoMember(3, IsRequired = true)]
		[DataMember(IsRequired = true)]
		public bool IsActivated { get; set; }

		/// <summary> Флаг удаленя </summary>
		[ProtoMember(4, IsRequired = true)]
		[DataMember(IsRequired = true)]
		public bool IsDeleted { get; set; }

		/// <summary> Флаг для "одноразовости" купона </summary>
		[ProtoMember(5, IsRequired = true)]
		[DataMember(IsRequired = true)]
		public bool OneUse { get; set; }
	}
}
