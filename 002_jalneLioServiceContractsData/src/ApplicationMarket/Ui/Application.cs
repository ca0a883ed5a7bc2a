/*
 * Describes an application listed in the market: name and texts, URLs for site, logo, settings,
 * stores and manuals, the API client user name, type, CRM key and status, and a contact email. All
 * nineteen members are required in both serializers, so a message missing any of them fails
 * DataContract deserialization. Setters are public, and nothing here checks URLs or text.
 */
using System;
using System.Runtime.Serialization;
using jalneLio.Common.Enums;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.ApplicationMarket.Ui
{
	[DataContract]
	[ProtoContract]
	public class Application
	{
		[DataMember(IsRequired = true)]
		[ProtoMember(1, IsRequired = true)]
		public Guid? Id { get; set; }

		[DataMember(IsRequired = true)]
		[ProtoMember(2, IsRequired = true)]
		public String Name { get; set; }

		/// <summary>
		/// Virtual like AppMarketProduct.Description, so a subclass can supply the text.
		/// </summary>
		[DataMember(IsRequired = true)]
		[ProtoMember(3, IsRequired = true)]
		public virtual String Description { get; set; }

		[DataMember(IsRequired = true)]
		[ProtoMember(4, IsRequired = true)]
		public String WebSiteUrl { get; set; }

		[DataMember(IsRequired = true)]
		[ProtoMember(5, IsRequired = true)]
		public String LogoUrl { get; set; }

		[DataMember(IsRequired = true)]
		[ProtoMember(6, IsRequired = true)]
		public String SettingsUrl { get; set; }

		[DataMember(IsRequired = true)]
		[ProtoMember(7, IsRequired = true)]
		public String ApiClientUserName { get; set; }

		[DataMember(IsRequired = true)]
		[ProtoMember(8, IsRequired = true)]
		public Boolean IsDeleted { get; set; }

		/// <summary>
		/// protobuf-net writes enums by number, so the values of ApplicationType must stay stable
		/// for stored data.
		/// </summary>
		[DataMember(IsRequired = true)]
		[ProtoMember(9, IsRequired = true)]
		public ApplicationType ApplicationType { get; set; }

		[DataMember(IsRequired = true)]
		[ProtoMember(10, IsRequired = true)]
		public string AppStoreUrl { get; set; }

		[DataMember(IsRequired = true)]
		[ProtoMember(11, IsRequired = true)]
		public string GooglePlayUrl { get; set; }

		[DataMember(IsRequired = true)]
		[ProtoMember(12, IsRequired = true)]
		public String CrmAppKey { get; set; }

		/// <summary>
		/// Kept apart from IsDeleted; the two flags are independent.
		/// </summary>
		[DataMember(IsRequired = true)]
		[ProtoMember(13, IsRequired = true)]
		public Boolean IsActiveInCrm { get; set; }

		[DataMember(IsRequired = true)]
		[ProtoMember(14, IsRequired = true)]
		public String SubscriptionNotPossibleMessage { get; set; }

		[DataMember(IsRequired = true)]
		[ProtoMember(15, IsRequired = true)]
		public String ConnectionManualUrl { get; set; }

		[DataMember(IsRequired = true)]
		[ProtoMember(16, IsRequired = true)]
		public String UserManualUrl { get; set; }

		/// <summary>
		/// Only a flag; nothing here limits how many API clients exist.
		/// </summary>
		[DataMember(IsRequired = true)]
		[ProtoMember(17, IsRequired = true)]
		public Boolean CanHaveManyApiClients { get; set; }

		[DataMember(IsRequired = true)]
		[ProtoMember(18, IsRequired = true)]
		public String SettingsButtonName { get; set; }

		[DataMember(IsRequired = true)]
		[ProtoMember(19, IsRequired = true)]
		public String DevelopersEmail { get; set; }
	}
}
