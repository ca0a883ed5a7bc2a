/*
 * Describes a request to import certificates from a delimited guest file into one series of an
 * organization or network. Besides the request fields, it publishes the column keys, date formats
 * and single-letter certificate type codes as public constants. This keeps the expected file
 * layout next to the request.
 */
using System;
using System.Runtime.Serialization;
using jalneLio.Service.Contracts.Data.Settings;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.Certificates
{
	[ProtoContract, DataContract]
	public class ImportCertificatesRequest
	{
		/// <summary>
		/// Day-first patterns: two-digit day, two-digit month and four-digit year, plus a 24-hour
		/// HH:mm time in DateTimeFormat. A month-first value parsed with these would be misread or
		/// rejected.
		/// </summary>
		public const string DateFormat = "dd.MM.yyyy";
		public const string DateTimeFormat = "dd.MM.yyyy HH:mm";
		/// <summary>
		/// Field keys for certificate and guest columns. The string values, not the constant names,
		/// are what text is matched against, so changing one changes the expected key.
		/// </summary>
		public const string FieldCertNumber = "number";
		public const string FieldCertDate = "date";
		public const string FieldCertLifetime = "lifetime";
		public const string FieldCertNominal = "nominal";
		public const string FieldCertBalance = "balance";
		public const string FieldCertType = "type";
		public const string FieldCertActivated = "activated";
		public const string FieldCertActivationDate = "activation_date";
		public const string FieldCertGuestPhone = "guest_phone";
		public const string FieldCertGuestEmail = "guest_email";
		public const string FieldCertGuestCardTrack = "guest_card_track";
		public const string FieldCertGuestCardNumber = "guest_card_number";

		/// <summary>
		/// Type codes: s marks a single-use certificate and m a multi-use one.
		/// </summary>
		public const string CertTypeSingleUse = "s";
		public const string CertTypeMultiUse = "m";

		public ImportCertificatesRequest() { }

		/// <summary>
		/// The encoding argument is stored in CultureName. All eight fields are set here, so this
		/// constructor yields a complete request, unlike the empty public one.
		/// </summary>
		public ImportCertificatesRequest(Guid organizationOrNetworkId, Guid seriesId, string guestFile, string encoding, char separator,
			EmailRecipients emailSettings, bool stopOnErrors, string userName)
		{
			OrganizationOrNetworkId = organizationOrNetworkId;
			SeriesId = seriesId;
			GuestFile = guestFile;
			CultureName = encoding;
			Separator = separator;
			UserName = userName;
			EmailSettings = emailSettings;
			StopOnErrors = stopOnErrors;
		}

		[DataMember(IsRequired = true), ProtoMember(1, IsRequired = true)]
		public Guid OrganizationOrNetworkId { get; set; }

		[DataMember(IsRequired = true), ProtoMember(2, IsRequired = true)]
		public Guid SeriesId { get; set; }

		[DataMember(IsRequired = true), ProtoMember(3, IsRequired = true)]
		public string GuestFile { get; set; }

		[DataMember(IsRequired = true), ProtoMember(4, IsRequired = true)]
		public string CultureName { get; set; }

		[DataMember(IsRequired = true), ProtoMember(5, IsRequired = true)]
		public char Separator { get; set; }

		[DataMember(IsRequired = true), ProtoMember(6, IsRequired = true)]
		public string UserName { get; set; }

		[DataMember(IsRequired = true), ProtoMember(7, IsRequired = true)]
		public EmailRecipients EmailSettings { get; set; }

		[DataMember(IsRequired = true), ProtoMember(8, IsRequired = true)]
		public bool StopOnErrors { get; set; }
	}
}
