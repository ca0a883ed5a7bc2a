/*
 * Describes a legal entity: identification codes such as Inn and Kpp, bank data, currency
 * settings, wallets and SMS notification settings, serialized as a data contract and with protobuf
 * tags 1 to 25. Tags 1 to 16 are required and 17 to 25 are optional. Besides the properties,
 * ToString gives a short id and name text, and IsValid performs a minimal completeness check.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using jalneLio.Service.Contracts.Data.SMS;

using ProtoBuf;

namespace jalneLio.Service.Contracts.Data
{
	[DataContract]
	[ProtoContract]
	public class LegalEntity
	{
		[DataMember(IsRequired = true)]
		[ProtoMember(1, IsRequired = true)]
		public Guid Id { get; set; }

		[DataMember(IsRequired = true)]
		[ProtoMember(2, IsRequired = true)]
		public string Name { get; set; }

		[DataMember(IsRequired = true)]
		[ProtoMember(3, IsRequired = true)]
		public string Inn { get; set; }

		[DataMember(IsRequired = true)]
		[ProtoMember(4, IsRequired = true)]
		public string Kpp { get; set; }

		[DataMember(IsRequired = true)]
		[ProtoMember(5, IsRequired = true)]
		public string Okpo { get; set; }

		[DataMember(IsRequired = true)]
		[ProtoMember(6, IsRequired = true)]
		public string Okdp { get; set; }

		[DataMember(IsRequired = true)]
		[ProtoMember(7, IsRequired = true)]
		public string LegalAddress { get; set; }

		[DataMember(IsRequired = true)]
		[ProtoMember(8, IsRequired = true)]
		public string SettlementAccount { get; set; }

		[DataMember(IsRequired = true)]
		[ProtoMember(9, IsRequired = true)]
		public string Bik { get; set; }

		[DataMember(IsRequired = true)]
		[ProtoMember(10, IsRequired = true)]
		public string Bank { get; set; }

		[DataMember(IsRequired = true)]
		[ProtoMember(11, IsRequired = true)]
		public string CorrespondentAccount { get; set; }

		[DataMember(IsRequired = true)]
		[ProtoMember(12, IsRequired = true)]
		public string Ceo { get; set; }

		[DataMember(IsRequired = true)]
		[ProtoMember(13, IsRequired = true)]
		public string ChiefAccountant { get; set; }

		/// <summary>
		/// Tag 14 is skipped here and used by Wallets below; protobuf matches members by tag, not
		/// by declaration order.
		/// </summary>
		[DataMember(IsRequired = true)]
		[ProtoMember(15, IsRequired = true)]
		public string CurrencyIsoName { get; set; }

		[DataMember(IsRequired = true)]
		[ProtoMember(16, IsRequired = true)]
		public decimal MinimumDenomination { get; set; }

		[DataMember(IsRequired = false)]
		[ProtoMember(17, IsRequired = false)]
		public string Email { get; set; }

		/// <summary>
		/// Starts as an empty list, so a freshly constructed entity can take wallets without a null
		/// check.
		/// </summary>
		[DataMember(IsRequired = true)]
		[ProtoMember(14, IsRequired = true)]
		public IList<LegalEntityWallet> Wallets { get; set; } = new List<LegalEntityWallet>();

		/// <summary>
		/// Nullable, so null stands apart from a limit of 0.
		/// </summary>
		[ProtoMember(18, IsRequired = false)]
		[DataMember(IsRequired = false)]
		public int? SmsNotificationLimit { get; set; }

		[DataMember(IsRequired = false)]
		[ProtoMember(19, IsRequired = false)]
		public decimal SmsBalance { get; set; }
		
		[DataMember(IsRequired = false)]
		[ProtoMember(20, IsRequired = false)] 
		public bool UseTranslitSms { get; set; }

		[DataMember(IsRequired = false)]
		[ProtoMember(21, IsRequired = false)]
		public SmsProviders SmsProvider { get; set; }

		/// <summary>
		/// Unlike the other members, this one sets an explicit name, legalEntityType, in both
		/// attributes.
		/// </summary>
		[DataMember(Name = "legalEntityType", IsRequired = false)]
		[ProtoMember(22, Name = "legalEntityType", IsRequired = false)]
		public LegalEntityType LegalEntityType { get; set; }

		[DataMember(IsRequired = false)]
		[ProtoMember(23, IsRequired = false)]
		public SmsServiceConfigurationWrapper SmsProviderConfiguration { get; set; }

		[DataMember(IsRequired = false)]
		[ProtoMember(24, IsRequired = false)]
		public bool UseCustomProviderConfiguration { get; set; }

		[DataMember(IsRequired = false)]
		[ProtoMember(25, IsRequired = false)]
		public bool UseDecimalPartLengthFromMinimumDenomination { get; set; }

		public override string ToString() => $"id:{Id},name:{Name}";

		/// <summary>
		/// True only when both Name and Inn are non-null and non-empty; other fields are not
		/// checked, and whitespace-only values pass. For example, Name "A" with Inn "" gives false,
		/// while Name " " with Inn "1" gives true.
		/// </summary>
		public bool IsValid() => !string.IsNullOrEmpty(Name) && !string.IsNullOrEmpty(Inn);
	}
}
