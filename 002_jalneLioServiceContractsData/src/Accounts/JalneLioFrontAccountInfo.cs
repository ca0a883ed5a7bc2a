/*
 * Carries one required external organization id as a data contract, with no protobuf mapping.
 */
using System.Runtime.Serialization;

namespace jalneLio.Service.Contracts.Data.Accounts
{

    [DataContract]
    public class JalneLioFrontAccountInfo
    {
        [DataMember(IsRequired = true)]
        public string OrganizationExternalId { get; set; }
    }
}
