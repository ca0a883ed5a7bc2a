/*
 * Holds the look and content of a wallet pass: texts, colors, barcodes, fields, locations, Android
 * pass type, phone number formats and personal data URLs. Members 1 to 11 are required in both
 * serializers; 12 to 15 are optional. Setters are protected, except OrganizationName's, which is
 * internal, so outside this assembly values come only through the constructor or deserialization.
 * GetDefault builds a near-empty instance that carries only the default phone number format.
 */
using System.Collections.Generic;
using ProtoBuf;
using System.Runtime.Serialization;

namespace jalneLio.Service.Contracts.Data.AppleWallet
{
	[DataContract]
	[ProtoContract]
	public class AppleWalletProgramSettings
	{
		/// <summary>
		/// Used by GetDefault and by serializers; the list properties keep their empty List
		/// initializers and every string stays null.
		/// </summary>
		private AppleWalletProgramSettings()
		{
		}

		/// <summary>
		/// Arrays passed here replace the initial empty lists. An array seen as IList is
		/// fixed-size, so Add on it throws NotSupportedException, and a null argument leaves that
		/// list null.
		/// </summary>
		public AppleWalletProgramSettings(
			string organizationName,
			string description,
			string logoText,
			string balanceChangedTemplate,
			AppleWalletBarcode[] barcodes,
			string backgroundColor,
			string foregroundColor,
			string labelColor,
			AppleWalletField[] fields,
			AndroidPassType androidPassType,
			AppleWalletLocation[] locations,
			string phoneNumberFormat,
			string defaultPhoneNumberFormat,
			string consentPersonalDataUrl,
			string policyPersonalDataUrl)
		{
			OrganizationName = organizationName;
			Description = description;
			LogoText = logoText;
			BalanceChangedTemplate = balanceChangedTemplate;
			Barcodes = barcodes;
			BackgroundColor = backgroundColor;
			ForegroundColor = foregroundColor;
			LabelColor = labelColor;
			Fields = fields;
			AndroidPassType = androidPassType;
			Locations = locations;
			PhoneNumberFormat = phoneNumberFormat;
			DefaultPhoneNumberFormat = defaultPhoneNumberFormat;
			ConsentPersonalDataUrl = consentPersonalDataUrl;
			PolicyPersonalDataUrl = policyPersonalDataUrl;
		}

		[DataMember(Name = "organizationName", IsRequired = true)]
		[ProtoMember(1, IsRequired = true)]
		public string OrganizationName { get; internal set; }

		[DataMember(Name = "description", IsRequired = true)]
		[ProtoMember(2, IsRequired = true)]
		public string Description { get; protected set; }

		[DataMember(Name = "logoText", IsRequired = true)]
		[ProtoMember(3, IsRequired = true)]
		public string LogoText { get; protected set; }

		[DataMember(Name = "balanceChangedTemplate", IsRequired = true)]
		[ProtoMember(4, IsRequired = true)]
		public string BalanceChangedTemplate { get; protected set; }

		/// <summary>
		/// Typed as IList so both the constructor's arrays and the initializer's List fit.
		/// </summary>
		[DataMember(Name = "barcodes", IsRequired = true)]
		[ProtoMember(5, IsRequired = true)]
		public IList<AppleWalletBarcode> Barcodes { get; protected set; } = new List<AppleWalletBarcode>();

		[DataMember(Name = "backgroundColor", IsRequired = true)]
		[ProtoMember(6, IsRequired = true)]
		public string BackgroundColor { get; protected set; }

		[DataMember(Name = "foregroundColor", IsRequired = true)]
		[ProtoMember(7, IsRequired = true)]
		public string ForegroundColor { get; protected set; }

		[DataMember(Name = "labelColor", IsRequired = true)]
		[ProtoMember(8, IsRequired = true)]
		public string LabelColor { get; protected set; }

		[DataMember(Name = "fields", IsRequired = true)]
		[ProtoMember(9, IsRequired = true)]
		public IList<AppleWalletField> Fields { get; protected set; } = new List<AppleWalletField>();

		[DataMember(Name = "androidPassType", IsRequired = true)]
		[ProtoMember(10, IsRequired = true)]
		public AndroidPassType AndroidPassType { get; protected set; }

		[DataMember(Name = "locations", IsRequired = true)]
		[ProtoMember(11, IsRequired = true)]
		public IList<AppleWalletLocation> Locations { get; protected set; } = new List<AppleWalletLocation>();

		/// <summary>
		/// From here on, members are optional, so older messages without them still deserialize.
		/// </summary>
		[DataMember(Name = "phoneNumberFormat")]
		[ProtoMember(12)]
		public string PhoneNumberFormat { get; protected set; }

		[DataMember(Name = "defaultPhoneNumberFormat")]
		[ProtoMember(13)]
		public string DefaultPhoneNumberFormat { get; protected set; }

		[DataMember(Name = "consentPersonalDataUrl")]
		[ProtoMember(14)]
		public string ConsentPersonalDataUrl { get; protected set; }

		[DataMember(Name = "policyPersonalDataUrl")]
		[ProtoMember(15)]
		public string PolicyPersonalDataUrl { get; protected set; }

		/// <summary>
		/// Example: GetDefault(formats) gives DefaultPhoneNumberFormat equal to formats and
		/// PhoneNumberFormat still null. Barcodes, Fields and Locations are empty lists, and
		/// AndroidPassType is the enum's zero value.
		/// </summary>
		public static AppleWalletProgramSettings GetDefault(string defaultPhoneNumberFormats)
		{
			return new AppleWalletProgramSettings()
			{
				DefaultPhoneNumberFormat = defaultPhoneNumberFormats
			};
		}
	}
}
