/*
 * Three optional image URL strings for an organization (promo, regular and small), serialized as a
 * data contract and with protobuf; any of them may be null.
 */
namespace jalneLio.Service.Contracts.Data.Settings
{
	using System.Runtime.Serialization;
	using ProtoBuf;

	[DataContract, ProtoContract]
	public sealed class OrganizationImageParams
	{
		[DataMember(IsRequired = false), ProtoMember(1, IsRequired = false)]
		public string PromoImageUrl
		{
			get;
			set;
		}

		[DataMember(IsRequired = false), ProtoMember(2, IsRequired = false)]
		public string ImageUrl
		{
			get;
			set;
		}

		[DataMember(IsRequired = false), ProtoMember(3, IsRequired = false)]
		public string SmallImageUrl
		{
			get;
			set;
		}

	}
}
