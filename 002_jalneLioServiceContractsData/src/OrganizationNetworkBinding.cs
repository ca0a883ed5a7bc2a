namespace jalneLio.Service.Contracts.Data
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Связь UOC и организации
    /// </summary>
    [DataContract]
    [ProtoBuf.ProtoContract]
    public class OrganizationNetworkBinding
    {
        /// <summary>
        /// Id организации
        /// </summary>
        [DataMember(IsRequired = true, Order = 1)]
        [ProtoBuf.ProtoMember(1, IsRequired = true)]
        public Guid OrganizationId { get; set; }

        /// <summary>
        /// Externalid организации
        /// </summary>
        [DataMember(IsRequired = true, Order = 2)]
        [ProtoBuf.ProtoMember(2, IsRequired = true)]
        public string OrganizationExternalId { get; set; }

        /// <summary>
        /// Название организации
        /// </summary>
        [DataMember(IsRequired = true, Order = 3)]
        [ProtoBuf.ProtoMember(3, IsRequired = true)]
        public string OrganizationName { get; set; }

        /// <summary>
        /// Id Сети
        /// </summary>
        [DataMember(IsRequired = true, Order = 4)]
        [ProtoBuf.ProtoMember(4, IsRequired = true)]
        public Guid NetworkId { get; set; }

        /// <summary>
        /// ExternalId Сети
        /// </summary>
        [DataMember(IsRequired = true, Order = 5)]
        [ProtoBuf.ProtoMember(5, IsRequired = true)]
        public string NetworkExternalId { get; set; }

        /// <summary>
        /// Название Сети
        /// </summary>
        [DataMember(IsRequired = true, Order = 6)]
        [ProtoBuf.ProtoMember(6, IsRequired = true)]
        public string NetworkName { get; set; }

        /// <summary>
        /// Является ли организация шаблонной
        /// </summary>
        [DataMember(IsRequired = true, Order = 7)]
        [ProtoBuf.ProtoMember(7, IsRequired = true)]
        public bool IsPattern { get; set; }

		/// <summary>
		/// CrmId организации
		/// </summary>
		[DataMember(IsRequired = true, Order = 8)]
		[ProtoBuf.ProtoMember(8, IsRequired = true)]
		public string CrmId { get; set; }
	}
}
