/*
 * Holds a combo category with an id, a name and a deletion flag, and is serialized by both
 * DataContract and protobuf.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data
{
    [ProtoContract]
    [DataContract]
    public class ComboCategory
    {
        [DataMember(IsRequired = true)]
        [ProtoMember(1, IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        [ProtoMember(2, IsRequired = true)]
        public string Name { get; set; }

        [DataMember(IsRequired = true)]
        [ProtoMember(3, IsRequired = true)]
        public bool IsDeleted { get; set; }

        /// <summary>
        /// Shows only Id and Name, so IsDeleted never appears in this text, for example
        /// "Id:&lt;guid&gt;, Name:Lunch".
        /// </summary>
        public override string ToString()
        {
            return $"Id:{Id}, Name:{Name}";
        }
    }
}
