/*
 * Settings snapshot for a named POS machine. It holds the actual, current, organization and
 * network settings as opaque strings and a flag for whether network options are allowed. It is
 * carried by DataContract and protobuf.
 */
using System.Runtime.Serialization;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.AdminActions
{
    [DataContract]
    [ProtoContract]
    public class PosSettings
    {
        [DataMember]
        [ProtoMember(1)]
        public string Name { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public string MachineName { get; set; }

        /// <summary>
        /// Each settings member is raw text; nothing here parses or compares the four variants.
        /// </summary>
        [DataMember]
        [ProtoMember(3)]
        public string ActualSettings { get; set; }

        [DataMember]
        [ProtoMember(4)]
        public string CurrentPosSettings { get; set; }

        [DataMember]
        [ProtoMember(5)]
        public string OrganizationSettings { get; set; }

        [DataMember]
        [ProtoMember(6)]
        public string NetworkSettings { get; set; }

        [DataMember]
        [ProtoMember(7)]
        public bool AreNetworkOptionsAllowed { get; set; }
    }
}
