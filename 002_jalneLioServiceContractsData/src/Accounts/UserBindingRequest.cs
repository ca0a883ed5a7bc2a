/*
 * Asks to bind a user name to a list of organization permission bindings. It also holds an
 * in-memory switch that tells whether to create the user.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.Accounts
{
    [DataContract]
    [ProtoContract]
    public class UserBindingRequest
    {
        [DataMember(IsRequired = true)]
        [ProtoMember(1, IsRequired = true)]
        public string UserName { get; set; }

        /// <summary>
        /// The initializer gives every new instance an empty list, so callers can add bindings
        /// without checking for null first.
        /// </summary>
        [DataMember(IsRequired = false)]
        [ProtoMember(2, IsRequired = true)]
        public IList<OrganizationUserBinding> Bindings { get; set; } = new List<OrganizationUserBinding>();

        /// <summary>
        /// This property has no DataMember and carries ProtoIgnore, so neither serializer sends it,
        /// and it reads false after any deserialization.
        /// </summary>
        [ProtoIgnore]
        public bool CreateUserIfNotExist { get; set; }

        public override string ToString()
        {
            var resultBuilder = new StringBuilder();
            resultBuilder.AppendFormat("userName:{0}", UserName);
            resultBuilder.AppendFormat(" CreateUserIfNotExist:{0}", CreateUserIfNotExist);
            resultBuilder.Append(" bindings:");
            // Falls back to an empty list when Bindings is null. A null entry prints as just ";",
            // so logging never throws on missing bindings.
            foreach (var binding in Bindings ?? new List<OrganizationUserBinding>())
            {
                resultBuilder.Append($"{binding?.ToString()};");
            }
            return resultBuilder.ToString();
        }
    }
}
