/*
 * Describes one field shown on a wallet pass: where it sits, its data type, its label and its
 * value as text. Setters are protected, so outside a subclass the four-argument constructor is the
 * only way to set them.
 */
using ProtoBuf;
using System.Runtime.Serialization;

namespace jalneLio.Service.Contracts.Data.AppleWallet
{
	[DataContract]
	[ProtoContract]
	public class AppleWalletField
	{
		private AppleWalletField()
		{
		}

		public AppleWalletField(AppleWalletFieldPosition position, AppleWalletFieldDataType dataType, string labelName, string value)
		{
			Position = position;
			DataType = dataType;
			LabelName = labelName;
			Value = value;
		}

		[DataMember(Name = "position", IsRequired = true)]
		[ProtoMember(1, IsRequired = true)]
		public AppleWalletFieldPosition Position { get; protected set; }

		[DataMember(Name = "dataType", IsRequired = true)]
		[ProtoMember(2, IsRequired = true)]
		public AppleWalletFieldDataType DataType { get; protected set; }

		[DataMember(Name = "labelName", IsRequired = true)]
		[ProtoMember(3, IsRequired = true)]
		public string LabelName { get; protected set; }

		/// <summary>
		/// The value is always a string, whatever DataType says; nothing here converts or checks
		/// it.
		/// </summary>
		[DataMember(Name = "value", IsRequired = true)]
		[ProtoMember(4, IsRequired = true)]
		public string Value { get; protected set; }
	}
}
