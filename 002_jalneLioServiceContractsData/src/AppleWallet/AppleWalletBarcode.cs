/*
 * Wraps the barcode type of a wallet pass, so barcodes can travel as a list inside the program
 * settings.
 */
using ProtoBuf;
using System.Runtime.Serialization;

namespace jalneLio.Service.Contracts.Data.AppleWallet
{
	[DataContract]
	[ProtoContract]
	public class AppleWalletBarcode
	{
		private AppleWalletBarcode()
		{
		}

		public AppleWalletBarcode(AppleWalletBarcodeType barcodeType)
		{
			BarcodeType = barcodeType;
		}

		/// <summary>
		/// Required in both serializers; the protected setter leaves changes to the constructor or
		/// a subclass.
		/// </summary>
		[DataMember(Name = "barcodeType", IsRequired = true)]
		[ProtoMember(1, IsRequired = true)]
		public AppleWalletBarcodeType BarcodeType { get; protected set; }
	}
}
