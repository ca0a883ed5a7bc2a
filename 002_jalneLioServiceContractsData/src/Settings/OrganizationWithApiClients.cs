using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.Settings
{
	/// <summary>
	/// Вспомогательный объект для методов GetOrganizationWithApiClients
	/// </summary>
	[DataContract, ProtoContract]
	public sealed class OrganizationWithApiClients
	{
		/// <summary>
		/// Идентификатор организации
		/// </summary>
		[DataMember(IsRequired = true), ProtoMember(1, IsRequired = true)]
		public Guid Id { get; set; }

		/// <summary>
		/// Наименование организации
		/// </summary>
		[DataMember(IsRequired = true), ProtoMember(2, IsRequired = true)]
		public string Name { get; set; }
        
		/// <summary>
		/// Optional on both serializers, so a null list of API clients is allowed and older senders
		/// may omit it.
		/// </summary>
		[DataMember(IsRequired = false), ProtoMember(3, IsRequired = false)]
		public string ApiClients { get; set; }
	}
}
