/*
 * Key/value setting with an optional description, carried by DataContract and protobuf.
 */
using System.Runtime.Serialization;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.AdminActions
{
    [DataContract]
    [ProtoContract]
    public class ConfigSettingValue
    {
        /// <summary>
        /// Leaves every member null.
        /// </summary>
        public ConfigSettingValue()
        {
        }

        public ConfigSettingValue(string key, string value, string? description = null)
        {
            Key         = key;
            Value       = value;
            Description = description;
        }

        /// <summary>
        /// Has no DataMember attribute under a DataContract and is ProtoIgnore, so Group travels in
        /// neither format and is local only.
        /// </summary>
        [ProtoIgnore]
        public string? Group { get; set; }

        [DataMember]
        [ProtoMember(1)]
        public string? Key { get; set; }
        [DataMember]
        [ProtoMember(2)]
        public string? Value { get; set; }
        [DataMember]
        [ProtoMember(3)]
        public string? Description { get; set; }

        public override string ToString()
        {
            // Null parts concatenate as empty: key "a" with a null value gives "a:".
            return Key + ":" + Value;
        }
    }
}
