/*
 * Bundles what one wallet operation needs: the program, its organization, a Google Pay flag, the
 * culture name of the pattern organization and the form settings. Unlike the other wallet
 * contracts it has public setters and no constructor, so callers fill it by assigning properties.
 */
using System.Runtime.Serialization;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.AppleWallet
{
	[DataContract]
	[ProtoContract]
	public class AppleWalletData
	{
		[DataMember(Name = "appleWalletProgram", IsRequired = true)]
		[ProtoMember(1, IsRequired = true)]
		public AppleWalletProgram AppleWalletProgram { get; set; }

		[DataMember(Name = "organization", IsRequired = true)]
		[ProtoMember(2, IsRequired = true)]
		public Organization Organization { get; set; }

		[DataMember(Name = "isUsedGooglePay", IsRequired = true)]
		[ProtoMember(3, IsRequired = true)]
		public bool IsUsedGooglePay { get; set; }

		[DataMember(Name = "patternOrganizationCultureName", IsRequired = true)]
		[ProtoMember(4, IsRequired = true)]
		public string PatternOrganizationCultureName { get; set; }

		/// <summary>
		/// Required like the rest, so a message without form settings fails DataContract
		/// deserialization.
		/// </summary>
		[DataMember(Name = "braratroWalletFormSettings", IsRequired = true)]
		[ProtoMember(5, IsRequired = true)]
		public BraratroWalletFormSettings BraratroWalletFormSettings { get; set; }
	}
}
