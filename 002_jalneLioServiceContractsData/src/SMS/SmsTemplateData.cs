/*
 * Holds SMS template text together with a UseDefault flag; both are required when serialized.
 */
using System.Runtime.Serialization;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.SMS
{
    [DataContract]
    [ProtoContract]
    public class SmsTemplateData
    {
        [DataMember(IsRequired = true)] [ProtoMember(1, IsRequired = true)]
        public string Template { get; set; }

        [DataMember(IsRequired = true)] [ProtoMember(2, IsRequired = true)]
        public bool UseDefault { get; set; }
    }
}
