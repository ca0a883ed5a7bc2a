/*
 * Flags that choose which of the user, admin and custom addresses an email goes to, plus the
 * custom address itself. Every member is required in both serializers.
 */
namespace jalneLio.Service.Contracts.Data.Settings
{
	using System.Runtime.Serialization;
	using jalneLio.Service.Contracts.Data.Interfaces;
	using ProtoBuf;

	[ProtoContract, DataContract]
	public class EmailRecipients : IEmailRecipients
	{
		[DataMember(IsRequired = true), ProtoMember(1, IsRequired = true)]
		public bool SendToUserEmail { get; set; }

		[DataMember(IsRequired = true), ProtoMember(2, IsRequired = true)]
		public bool SendToAdminEmail { get; set; }

		[DataMember(IsRequired = true), ProtoMember(3, IsRequired = true)]
		public bool SendToCustomEmail { get; set; }

		[DataMember(IsRequired = true), ProtoMember(4, IsRequired = true)]
		public string CustomEmail { get; set; }
	}
}
