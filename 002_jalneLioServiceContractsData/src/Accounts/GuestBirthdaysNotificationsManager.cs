/*
 * Holds a single optional email address, carried as DataContract member and protobuf field 1.
 */
using System.Runtime.Serialization;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.Accounts
{
    [DataContract]
    [ProtoContract]
    public class GuestBirthdaysNotificationsManager
    {
        [DataMember]
        [ProtoMember(1)]
        public string? Email { get; set; }
    }
}
