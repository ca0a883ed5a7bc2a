/*
 * Carries the wallet program of an organization or network: active flag, push-or-SMS choice, push
 * endpoint, settings and image changes. Images travel as three collections, the stored images, the
 * new ones and the ids to remove, so one message can describe a whole edit. GetDefault gives a
 * starting program.
 */
using System;
using ProtoBuf;
using System.Runtime.Serialization;

namespace jalneLio.Service.Contracts.Data.AppleWallet
{
	[DataContract]
	[ProtoContract]
	[ProtoInclude(100, typeof(AppleWalletProgramForUi))]
	public class AppleWalletProgram
	{
		/// <summary>
		/// Protected, not private, so the UI subclass's private constructor can chain to it.
		/// </summary>
		protected AppleWalletProgram()
		{
		}

		public AppleWalletProgram(bool isActive, bool usePushInsteadSms, Guid? pushEndpointId, Guid organizationOrNetworkId, Guid? corporateProgramId,
			AppleWalletProgramSettings programSettings, AppleWalletImage[] existingImages, AppleWalletImage[] newImages, Guid[] imageIdsToDelete)
		{
			IsActive = isActive;
			UsePushInsteadSms = usePushInsteadSms;
			PushEndpointId = pushEndpointId;
			OrganizationOrNetworkId = organizationOrNetworkId;
			CorporateProgramId = corporateProgramId;
			ProgramSettings = programSettings;
			ExistingImages = existingImages;
			NewImages = newImages;
			ImageIdsToDelete = imageIdsToDelete;
		}

		[DataMember(Name = "isActive", IsRequired = true)]
		[ProtoMember(1, IsRequired = true)]
		public bool IsActive { get; set; }

		[DataMember(Name = "organizationOrNetworkId", IsRequired = true)]
		[ProtoMember(2, IsRequired = true)]
		public Guid OrganizationOrNetworkId { get; set; }

		[DataMember(Name = "corporateProgramId", IsRequired = true)]
		[ProtoMember(3, IsRequired = true)]
		public Guid? CorporateProgramId { get; set; }

		[DataMember(Name = "usePushInsteadSms", IsRequired = true)]
		[ProtoMember(4, IsRequired = true)]
		public bool UsePushInsteadSms { get; set; }

		[DataMember(Name = "pushEndpointId", IsRequired = true)]
		[ProtoMember(5, IsRequired = true)]
		public Guid? PushEndpointId { get; set; }

		[DataMember(Name = "programSettings", IsRequired = true)]
		[ProtoMember(6, IsRequired = true)]
		public AppleWalletProgramSettings ProgramSettings { get; set; }

		[DataMember(Name = "existingImages", IsRequired = true)]
		[ProtoMember(7, IsRequired = true)]
		public AppleWalletImage[] ExistingImages { get; set; }

		[DataMember(Name = "newImages", IsRequired = true)]
		[ProtoMember(8, IsRequired = true)]
		public AppleWalletImage[] NewImages { get; set; }

		[DataMember(Name = "imageIdsToDelete", IsRequired = true)]
		[ProtoMember(9, IsRequired = true)]
		public Guid[] ImageIdsToDelete { get; set; }

		/// <summary>
		/// Example: GetDefault(id, formats) gives IsActive false, push off, null endpoint and
		/// corporate ids, and settings where only DefaultPhoneNumberFormat is set. All three image
		/// collections are null, not empty arrays, so readers must handle null.
		/// </summary>
		public static AppleWalletProgram GetDefault(Guid organizationOrNetworkId, string defaultPhoneNumberFormats)
		{
			return new AppleWalletProgram(false, false, null, organizationOrNetworkId, null,
				AppleWalletProgramSettings.GetDefault(defaultPhoneNumberFormats), null, null, null);
		}
	}
}
