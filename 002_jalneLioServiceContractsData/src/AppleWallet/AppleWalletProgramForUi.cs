/*
 * Extends AppleWalletProgram with data a UI needs: SMS balance, wallet settings status, external
 * and Uoc ids, a user domain URL and two display flags. The constructor passes its first nine
 * arguments to the base and stores the rest. Every added member is optional in the data contract,
 * unlike the base members.
 */
using System;
using jalneLio.Common.Enums;
using jalneLio.Service.Contracts.Data.SMS;
using ProtoBuf;
using System.Runtime.Serialization;

namespace jalneLio.Service.Contracts.Data.AppleWallet
{
	[DataContract]
	[ProtoContract]
	public sealed class AppleWalletProgramForUi : AppleWalletProgram
	{
		/// <summary>
		/// For serializers; chains to the protected base constructor and leaves every member at its
		/// default.
		/// </summary>
		private AppleWalletProgramForUi()
		{
		}

		public AppleWalletProgramForUi(bool isActive, bool usePushInsteadSms, Guid? pushEndpointId, Guid organizationOrNetworkId,
			Guid? corporateProgramId, AppleWalletProgramSettings programSettings, AppleWalletImage[] existingImages, AppleWalletImage[] newImages,
			Guid[] imageIdsToDelete, SmsBalanceInfo smsBalanceInfo, BraratroWalletSettingsStatus braratroWalletSettingsStatus, string braratroWalletExternalId,
			Guid? braratroWalletUocId, bool showUnifiedRegistrationLink, string userDomainUrl, bool showChangeRegistrationLinkButton)
			: base(
				isActive, usePushInsteadSms, pushEndpointId, organizationOrNetworkId, corporateProgramId, programSettings, existingImages, newImages,
				imageIdsToDelete)
		{
			SmsBalanceInfo = smsBalanceInfo;
			BraratroWalletSettingsStatus = braratroWalletSettingsStatus;
			BraratroWalletExternalId = braratroWalletExternalId;
			BraratroWalletUocId = braratroWalletUocId;
			ShowUnifiedRegistrationLink = showUnifiedRegistrationLink;
			UserDomainUrl = userDomainUrl;
			ShowChangeRegistrationLinkButton = showChangeRegistrationLinkButton;
		}

		/// <summary>
		/// Tags 1 to 7 live in the subtype message opened by ProtoInclude 100 on the base, so they
		/// don't clash with the base's tags 1 to 9.
		/// </summary>
		[DataMember(Name = "smsBalanceInfo", IsRequired = false)]
		[ProtoMember(1)]
		public SmsBalanceInfo SmsBalanceInfo { get; set; }

		[DataMember(Name = "braratroWalletSettingsStatus", IsRequired = false)]
		[ProtoMember(2)]
		public BraratroWalletSettingsStatus BraratroWalletSettingsStatus { get; set; }

		[DataMember(Name = "braratroWalletExternalId", IsRequired = false)]
		[ProtoMember(3)]
		public string BraratroWalletExternalId { get; set; }

		[DataMember(Name = "braratroWalletUocId", IsRequired = false)]
		[ProtoMember(4)]
		public Guid? BraratroWalletUocId { get; set; }

		[DataMember(Name = "showUnifiedRegistrationLink", IsRequired = false)]
		[ProtoMember(5)]
		public bool ShowUnifiedRegistrationLink { get; set; }

		[DataMember(Name = "showChangeRegistrationLinkButton", IsRequired = false)]
		[ProtoMember(6)]
		public bool ShowChangeRegistrationLinkButton { get; set; }

		[DataMember(Name = "userDomainUrl", IsRequired = false)]
		[ProtoMember(7)]
		public string UserDomainUrl { get; set; }

		/// <summary>
		/// Hides the base GetDefault rather than overriding it, so AppleWalletProgram.GetDefault
		/// still returns a plain base instance. The UI defaults add status NotAvailable, both flags
		/// false, and null for the balance, the external and Uoc ids and the URL.
		/// </summary>
		public new static AppleWalletProgramForUi GetDefault(Guid organizationOrNetworkId, string defaultPhoneNumberFormats)
		{
			return new AppleWalletProgramForUi(false, false, null, organizationOrNetworkId, null, AppleWalletProgramSettings.GetDefault(defaultPhoneNumberFormats), null, null,
				null, null, BraratroWalletSettingsStatus.NotAvailable, null, null, false, null, false);
		}
	}
}
