/*
 * Holds mobile app settings and the marketing actions listed in them, as contracts that both
 * DataContractSerializer and protobuf-net can read. Each action's period dates go through one
 * private field by two routes. protobuf-net writes the GrpcDateTime field directly under tags 5
 * and 6. DataContractSerializer sees only the DateTime? properties, which convert to and from that
 * field. Because both routes read and write the same field, a value set through either serializer
 * shows through the other.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using MobileSettings = jalneLio.Service.Contracts.Data.Settings.MobileSettings;

namespace jalneLio.Service.Contracts.Data.Mobile
{
	/// <summary>
	/// <see cref="MobileSettings" />
	/// </summary>
	[DataContract]
	[ProtoContract]
	public class BraratroCard5MobileMarketingAction
	{
		[DataMember(IsRequired = true)]
		[ProtoMember(1, IsRequired = true)]
		public Guid Id { get; set; }

		[DataMember(IsRequired = true)]
		[ProtoMember(2, IsRequired = true)]
		public string Name { get; set; }

		[DataMember(IsRequired = true)]
		[ProtoMember(3, IsRequired = true)]
		public string Description { get; set; }

		[DataMember(IsRequired = true)]
		[ProtoMember(4, IsRequired = true)]
		public string TechInfo { get; set; }

		/// <summary>
		/// Hidden from DataContractSerializer and written directly by protobuf-net, so tag 5
		/// carries GrpcDateTime's own layout rather than a DateTime.
		/// </summary>
		[IgnoreDataMember]
		[ProtoMember(5, IsRequired = true)]
		private jalneLio.Service.Contracts.CommonGrpc.Data.GrpcDateTime periodFrom;

		[DataMember(IsRequired = true)]
		[ProtoIgnore]
		public DateTime? PeriodFrom
		{
			// A null field gives null; otherwise ToDateTime converts it back. The setter mirrors
			// this: a DateTime is cast to GrpcDateTime, and null clears the field.
			get => periodFrom?.ToDateTime();
			set => periodFrom = value.HasValue ? (jalneLio.Service.Contracts.CommonGrpc.Data.GrpcDateTime)value.Value : null;
		}

		[IgnoreDataMember]
		[ProtoMember(6, IsRequired = true)]
		private jalneLio.Service.Contracts.CommonGrpc.Data.GrpcDateTime periodTo;

		[DataMember(IsRequired = true)]
		[ProtoIgnore]
		public DateTime? PeriodTo
		{
			// Uses the same conversion as PeriodFrom, applied to the tag 6 field.
			get => periodTo?.ToDateTime();
			set => periodTo = value.HasValue ? (jalneLio.Service.Contracts.CommonGrpc.Data.GrpcDateTime)value.Value : null;
		}

		[DataMember(IsRequired = true)]
		[ProtoMember(7, IsRequired = true)]
		public string ImageUrl { get; set; }

		[DataMember(IsRequired = true)]
		[ProtoMember(8, IsRequired = true)]
		public string SmallImageUrl { get; set; }
	}

	/// <summary>
	/// <see cref="MobileSettings" />
	/// </summary>
	[DataContract]
	[ProtoContract]
	public class BraratroCard5MobileSettings
	{
		[DataMember(IsRequired = true)]
		[ProtoMember(1, IsRequired = true)]
		public BraratroCard5MobileServiceType ServiceType { get; set; }

		[DataMember(IsRequired = true)]
		[ProtoMember(2, IsRequired = true)]
		public Guid OrganizationOrNetworkId { get; set; }

		[DataMember(IsRequired = true)]
		[ProtoMember(3, IsRequired = true)]
		public string Description { get; set; }

		[DataMember(IsRequired = true)]
		[ProtoMember(4, IsRequired = true)]
		public string ImageUrl { get; set; }

		[DataMember(IsRequired = true)]
		[ProtoMember(5, IsRequired = true)]
		public string LogoUrl { get; set; }

		[DataMember(IsRequired = true)]
		[ProtoMember(6, IsRequired = true)]
		public string PrivacyPolicy { get; set; }

		[DataMember(IsRequired = true)]
		[ProtoMember(7, IsRequired = true)]
		public bool IsSmsVerificationEnabled { get; set; }

		/// <summary>
		/// Starts as an empty list on construction, so actions can be added without creating the
		/// list first.
		/// </summary>
		[DataMember(IsRequired = true)]
		[ProtoMember(8, IsRequired = true)]
		public List<BraratroCard5MobileMarketingAction> Actions { get; set; } = new List<BraratroCard5MobileMarketingAction>();

		[DataMember(IsRequired = true)]
		[ProtoMember(9, IsRequired = true)]
		public string BackgroundColor { get; set; }

		[DataMember(IsRequired = true)]
		[ProtoMember(10, IsRequired = true)]
		public string HeaderColor { get; set; }

		[DataMember(IsRequired = true)]
		[ProtoMember(11, IsRequired = true)]
		public string NavigationPanelColor { get; set; }

		[DataMember(IsRequired = true)]
		[ProtoMember(12, IsRequired = true)]
		public string ActiveElementsColor { get; set; }

		[DataMember(IsRequired = true)]
		[ProtoMember(13, IsRequired = true)]
		public string UnselectedButtonColor { get; set; }

		[DataMember(IsRequired = true)]
		[ProtoMember(14, IsRequired = true)]
		public string HrColor { get; set; }

		[DataMember(IsRequired = true)]
		[ProtoMember(15, IsRequired = true)]
		public string FontColor { get; set; }
	}
}
