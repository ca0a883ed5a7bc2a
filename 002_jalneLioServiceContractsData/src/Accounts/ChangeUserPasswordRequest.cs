/*
 * Request to change the password for one email address, with an optional request id and an
 * optional reason not to change. ReasonNotToChange has no DataMember attribute, so only protobuf
 * carries it.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.Accounts
{
    [DataContract]
    [ProtoContract]
    public class ChangeUserPasswordRequest
    {
        /// <summary>
        /// Kept private so that callers must supply an email, while serializers can still create
        /// empty instances.
        /// </summary>
        private ChangeUserPasswordRequest()
        {
        }

        /// <summary>
        /// RequestId stays null here; ToString then prints "id:, email:…".
        /// </summary>
        public ChangeUserPasswordRequest(string email)
        {
            Email = email;
        }

        public ChangeUserPasswordRequest(string email, Guid requestId) : this(email)
        {
            RequestId = requestId;
        }

        [DataMember(IsRequired = true)]
        [ProtoMember(1, IsRequired = true)]
        public Guid? RequestId { get; set; }

        [DataMember(IsRequired = true)]
        [ProtoMember(2, IsRequired = true)]
        public string Email { get; set; }

        [ProtoMember(3)]
        public ReasonNotToChangeUserPassword? ReasonNotToChange { get; set; }

        public override string ToString()
        {
            return $"id:{RequestId}, email:{Email}";
        }
    }
}
