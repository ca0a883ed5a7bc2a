/*
 * Describes one conflicting track, as listed by MigrateToNetworkConflicts, with the name, phone
 * and number held for it in the organization and in the network. Only Track is required, so the
 * other six strings may arrive null.
 */
using System.Runtime.Serialization;

namespace jalneLio.Service.Contracts.Data
{
	[DataContract]
	public class GuestTrackConflict
	{
		[DataMember(IsRequired = false)]
		public string NameInOrganization { get; set; }

		[DataMember(IsRequired = false)]
		public string NameInNetwork { get; set; }

		[DataMember(IsRequired = false)]
		public string PhoneInNetwork { get; set; }

		[DataMember(IsRequired = false)]
		public string NumberInNetwork { get; set; }

		[DataMember(IsRequired = false)]
		public string PhoneInOrganization { get; set; }

		[DataMember(IsRequired = false)]
		public string NumberInOrganization { get; set; }

		[DataMember(IsRequired = true)]
		public string Track { get; set; }
	}
}
