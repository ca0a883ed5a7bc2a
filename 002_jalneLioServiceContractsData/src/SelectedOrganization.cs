/*
 * Holds an organization's id, name and active flag, and all three are required when read by
 * DataContractSerializer.
 */
namespace jalneLio.Service.Contracts.Data
{
    using System;
    using System.Runtime.Serialization;

    [DataContract]
    [ProtoBuf.ProtoContract]
    public class SelectedOrganization
    {
        [DataMember(IsRequired = true)]
        [ProtoBuf.ProtoMember(1, IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        [ProtoBuf.ProtoMember(2, IsRequired = true)]
        public string Name { get; set; }

        [DataMember(IsRequired = true)]
        [ProtoBuf.ProtoMember(3, IsRequired = true)]
        public bool IsActive { get; set; }
    }
}
