using System;
using System.Runtime.Serialization;

namespace jalneLio.Service.Contracts.Data
{
    /// <summary>
    /// Информация о корруптных счетах
    /// </summary>
    [DataContract]
    public sealed class CorruptedWalletInfo
    {
        /// <summary>
        /// Идентификатор организации или сети
        /// </summary>
        [DataMember]
        public Guid OrganizationOrNetworkId { get; set; }

        /// <summary>
        /// Название компании
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Tells whether OrganizationOrNetworkId refers to a network (true) or to an organization.
        /// </summary>
        [DataMember]
        public bool IsNetwork { get; set; }

        /// <summary>
        /// Количество корруптных счетов
        /// </summary>
        [DataMember(IsRequired = true)]
        public int ResultCount { get; set; }
    }
}
