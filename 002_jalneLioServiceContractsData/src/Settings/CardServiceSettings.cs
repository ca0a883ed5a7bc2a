/*
 * Settings of the card service instance, built once from server configuration by the public
 * constructor. Most values are copied as given, but three are derived: the time offset, the test
 * flag and the European flag. Every member is required in both serializers, so the sending side
 * has to fill them all.
 */
namespace jalneLio.Service.Contracts.Data.Settings
{
	using System;
	using System.Runtime.Serialization;

	using jalneLio.Common;

	using jalneLio.Service.Contracts;

	using ProtoBuf;

	[DataContract, ProtoContract]
	public class CardServiceSettings
	{
		/// <summary>
		/// This parameterless constructor is for serializers only; other code has to supply the
		/// full configuration.
		/// </summary>
		private CardServiceSettings() { }

		public CardServiceSettings(string daldeZaWebInterfaceUrl, bool virtualCardsAreEnabled, ReCaptchaSettings reCaptchaSettings, string jalneLioSupportEmails,
			string externalWebApiUrl, GoogleTagManagerSettings googleTagManagerSettings, bool isCloudInstance, bool isOnewaySyncMode, string accessTokenPassword, Guid serverInstanceId, string serverInstanceName)
		{
			DaldeZaWebInterfaceUrl = daldeZaWebInterfaceUrl;
			VirtualCardsAreEnabled = virtualCardsAreEnabled;
			ReCaptchaSettings = reCaptchaSettings;
			JalneLioSupportEmails = jalneLioSupportEmails;
			ExternalWebApiUrl = externalWebApiUrl;
			IsCloudInstance = isCloudInstance;
			IsOnewaySyncMode = isOnewaySyncMode;
			// Offset is a snapshot of SystemTime.NowOffset taken at construction and never
			// updated, so a later change in offset is not reflected.
			Offset = SystemTime.NowOffset.Offset;
			GoogleTagManagerSettings = googleTagManagerSettings;
			// Either missing credential marks the instance as a test one. An empty access-token
			// password gives true with any instance id, and so does a set password with Guid.Empty
			// as the id. Only when both are present is the result false.
			IsTestEnvironment = string.IsNullOrEmpty(accessTokenPassword) || serverInstanceId == Guid.Empty;
			// This is a case-insensitive ordinal match of the instance name against one fixed
			// name; a null name gives false.
			IsEuropeanInstance = string.Equals(serverInstanceName, "Talrodex", StringComparison.OrdinalIgnoreCase);
		}

		[DataMember(IsRequired = true), ProtoMember(1, IsRequired = true)]
		public string DaldeZaWebInterfaceUrl
		{
			get; set;
		}

		[DataMember(IsRequired = true), ProtoMember(2, IsRequired = true)]
		public bool VirtualCardsAreEnabled
		{
			get; set;
		}

		[DataMember(IsRequired = true), ProtoMember(3, IsRequired = true)]
		public ReCaptchaSettings ReCaptchaSettings
		{
			get; set;
		}

		[DataMember(IsRequired = true), ProtoMember(4, IsRequired = true)]
		public string JalneLioSupportEmails
		{
			get; set;
		}

		[DataMember(IsRequired = true), ProtoMember(5, IsRequired = true)]
		public string ExternalWebApiUrl
		{
			get; set;
		}

		[DataMember(IsRequired = true), ProtoMember(6, IsRequired = true)]
		public bool IsCloudInstance
		{
			get; set;
		}

		[DataMember(IsRequired = true), ProtoMember(7, IsRequired = true)]
		public bool IsOnewaySyncMode
		{
			get; set;
		}

		[DataMember(IsRequired = true), ProtoMember(8, IsRequired = true)]
		public TimeSpan Offset
		{
			get; set;
		}

		[DataMember(IsRequired = true), ProtoMember(9, IsRequired = true)]
		public GoogleTagManagerSettings GoogleTagManagerSettings
		{
			get;
			set;
		}

		/// <summary>
		/// Определяет, является ли инстанс тестовым
		/// </summary>
		[DataMember(IsRequired = true), ProtoMember(10, IsRequired = true)]
		public bool IsTestEnvironment
		{
			get;
			set;
		}

		/// <summary>
		/// Определяет, является ли инстанс европейским
		/// </summary>
		[DataMember(IsRequired = true), ProtoMember(11, IsRequired = true)]
		public bool IsEuropeanInstance
		{
			get;
			set;
		}
	}
}
