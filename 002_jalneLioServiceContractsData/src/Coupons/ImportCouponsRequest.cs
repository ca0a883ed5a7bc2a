/*
 * Carries a coupon import request: the coupons file, how to parse it (culture, separator, mode,
 * whether to stop on errors) and whom to email. It also holds shared constants for date formats,
 * length limits, number patterns and coupon field names.
 */
using System;
using System.Runtime.Serialization;
using jalneLio.Service.Contracts.Data.Settings;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.Coupons
{
	/// <summary>
	/// Запрос на импорт купонов
	/// </summary>
	[ProtoContract]
	[DataContract]
	public class ImportCouponsRequest
	{
#pragma warning disable CS8618 // Non-nullable field must contain a non-null value when exiting constructor. Consider declaring as nullable.
		public ImportCouponsRequest() { }
#pragma warning restore CS8618 // Non-nullable field must contain a non-null value when exiting constructor. Consider declaring as nullable.

		public ImportCouponsRequest(
			Guid organizationOrNetworkId,
			string couponsFile,
			string encoding,
			char separator,
			EmailRecipients emailSettings,
			ImportCouponsMode importCouponsMode,
			bool stopOnErrors,
			string userName)
		{
			OrganizationOrNetworkId = organizationOrNetworkId;
			CouponsFile = couponsFile;
			// The encoding argument is stored in CultureName; there is no separate encoding
			// property.
			CultureName = encoding;
			Separator = separator;
			UserName = userName;
			EmailSettings = emailSettings;
			ImportCouponsMode = importCouponsMode;
			StopOnErrors = stopOnErrors;
		}

		[ProtoMember(1, IsRequired = true)]
		[DataMember(IsRequired = true)]
		public Guid OrganizationOrNetworkId { get; set; }

		[ProtoMember(2, IsRequired = true)]
		[DataMember(IsRequired = true)]
		public string CouponsFile { get; set; }

		[ProtoMember(3, IsRequired = true)]
		[DataMember(IsRequired = true)]
		public string CultureName { get; set; }

		[ProtoMember(4, IsRequired = true)]
		[DataMember(IsRequired = true)]
		public char Separator { get; set; }

		[ProtoMember(5, IsRequired = true)]
		[DataMember(IsRequired = true)]
		public string UserName { get; set; }

		[ProtoMember(6, IsRequired = true)]
		[DataMember(IsRequired = true)]
		public EmailRecipients EmailSettings { get; set; }

		[ProtoMember(7, IsRequired = true)]
		[DataMember(IsRequired = true)]
		public ImportCouponsMode ImportCouponsMode { get; set; }

		[ProtoMember(8, IsRequired = true)]
		[DataMember(IsRequired = true)]
		public bool StopOnErrors { get; set; }

		/// <summary>
		/// Day-first patterns, with a 24-hour clock in the date-time variant.
		/// </summary>
		public const string DateFormat = "dd.MM.yyyy";
		public const string DateTimeFormat = "dd.MM.yyyy HH:mm";

		public const int SeriesNameMaxLength = 255;

		public const int PrefixMaxLength = 20;

		public const int NumberMaxLength = 40;

		/// <summary>
		/// Static readonly fields are computed from the constants at type initialization; this one
		/// yields "^[A-Za-z0-9-]{0,20}$".
		/// </summary>
		public static readonly string PrefixRegex = GenerateNumberTemplate(PrefixMaxLength);

		/// <summary>
		/// Yields "^[A-Za-z0-9-]{0,40}$", which matches Latin letters, digits and hyphens up to 40
		/// characters.
		/// </summary>
		public static readonly string FullNumberRegex = GenerateNumberTemplate(NumberMaxLength);

		private static string GenerateNumberTemplate(int maxLength)
		{
			// Doubled braces emit literal braces around the interpolated limit. The lower bound of
			// 0 means an empty string also matches.
			return $"^[A-Za-z0-9-]{{0,{maxLength}}}$";
		}

		/// <summary>
		/// Field name constants for coupon import data, running from the series name through the
		/// deleted flag.
		/// </summary>
		public const string FieldSeries = "series";
		public const string FieldNumber = "number";
		public const string FieldActivated = "activated";
		public const string FieldActivationDate = "activation_date";
		public const string FieldMultiUse = "multi_use";
		public const string FieldDeleted = "deleted";

	}
}
