/*
 * Carries, inside AppleWalletData, one required mask of form fields.
 */
using System.Runtime.Serialization;
using jalneLio.Common.Enums;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.AppleWallet
{
	[DataContract]
	[ProtoContract]
	public class BraratroWalletFormSettings
	{
		/// <summary>
		/// Serializers use the contract name formRequiredFields, not the property name.
		/// </summary>
		[DataMember(Name = "formRequiredFields", IsRequired = true)]
		[ProtoMember(1, IsRequired = true)]
		public BraratroWalletFormRequiredFieldsMask FormRequiredFieldsMask { get; set; }
	}
}
