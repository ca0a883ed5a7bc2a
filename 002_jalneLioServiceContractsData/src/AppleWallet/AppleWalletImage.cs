/*
 * Carries one pass image as text data with a file name, an image type and an optional id.
 * AppleWalletProgram uses it in its existing and new image lists.
 */
using System;
using ProtoBuf;
using System.Runtime.Serialization;

namespace jalneLio.Service.Contracts.Data.AppleWallet
{
	[DataContract]
	[ProtoContract]
	public class AppleWalletImage
	{
		private AppleWalletImage()
		{
		}

		public AppleWalletImage(Guid? id, string imageData, string fileName, AppleWalletImageType imageType)
		{
			Id = id;
			ImageData = imageData;
			FileName = fileName;
			ImageType = imageType;
		}

		/// <summary>
		/// Nullable yet required: the member must be present on the wire but may hold null.
		/// </summary>
		[DataMember(Name = "id", IsRequired = true)]
		[ProtoMember(1, IsRequired = true)]
		public Guid? Id { get; protected set; }

		[DataMember(Name = "imageData", IsRequired = true)]
		[ProtoMember(2, IsRequired = true)]
		public string ImageData { get; protected set; }

		[DataMember(Name = "fileName", IsRequired = true)]
		[ProtoMember(3, IsRequired = true)]
		public string FileName { get; protected set; }

		[DataMember(Name = "imageType", IsRequired = true)]
		[ProtoMember(4, IsRequired = true)]
		public AppleWalletImageType ImageType { get; protected set; }
	}
}
