/*
 * Holds one geographic point of a pass with the text tied to it. Values are stored as given, with
 * no range check on latitude or longitude.
 */
using ProtoBuf;
using System.Runtime.Serialization;

namespace jalneLio.Service.Contracts.Data.AppleWallet
{
	[DataContract]
	[ProtoContract]
	public class AppleWalletLocation
	{
		private AppleWalletLocation()
		{
		}

		public AppleWalletLocation(double latitude, double longitude, string relevantText)
		{
			Latitude = latitude;
			Longitude = longitude;
			RelevantText = relevantText;
		}

		/// <summary>
		/// Tags 1 to 3 fix the protobuf field numbers; renumbering breaks data already serialized.
		/// </summary>
		[DataMember(Name = "latitude", IsRequired = true)]
		[ProtoMember(1, IsRequired = true)]
		public double Latitude { get; protected set; }

		[DataMember(Name = "longitude", IsRequired = true)]
		[ProtoMember(2, IsRequired = true)]
		public double Longitude { get; protected set; }

		[DataMember(Name = "relevantText", IsRequired = true)]
		[ProtoMember(3, IsRequired = true)]
		public string RelevantText { get; protected set; }
	}
}
